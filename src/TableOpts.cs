/*
 * Declares a class with only an empty parameterless constructor and no other members.
 */
using DMS.DBCommon;
using DMS.Entity;
using DMS.IDAL;
using DMS.DBFactory;

namespace DMS.Utility
{
    public class TableOpts
    {
        public TableOpts()
        {
        }
    }
}
