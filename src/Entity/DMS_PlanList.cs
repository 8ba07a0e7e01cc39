/*
 * One task of a plan, from DMS_PlanList; dates are text compared with SQLite's date(), and
 * IsFinish 0 marks a task still waiting.
 */
namespace DMS.Entity
{
    /// <summary>
    /// 计划任务
    /// </summary>
    public class DMS_PlanList
    {
        public int ID { get; set; }

        public int PlanID { get; set; }

        public string PlanText { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public int IsFinish { get; set; }

        public string FinishDate { get; set; }

        public string Remarks { get; set; }
    }
}
