/*
 * A DMS_User row; login fills it whole, Password included, from SELECT *.
 */
namespace DMS.Entity
{
    /// <summary>
    /// 用户
    /// </summary>
    public class DMS_User
    {
        public int ID { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string RealName { get; set; }
    }
}
