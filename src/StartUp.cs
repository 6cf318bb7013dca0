/*
 * Runs startup steps in a fixed order: the database check, removal of leftover install files from
 * the program folder, then loading configuration values into shared static fields on Common.
 */
namespace BestSinger
{
    class StartUp
    {
        public static void Start()
        {
            //检测数据库
            DBCheck.DBCreate();
            //删除安装包
            DeleteCab();
            
            // Each getConfigValue result is copied into a Common field here, so these fields
            // reflect configuration only as of this call.
            Common.SongUpdateDate = Common.getConfigValue("SongUpdateDate");
            Common.SongCountTJ = Common.getConfigValue("SongCountTJ");
            Common.SongCountKY = Common.getConfigValue("SongCountKY");
            Common.SongSearchType = Common.getConfigValue("SongSearchType");
            Common.SearchAddTabMove = Common.getConfigValue("SearchAddTabMove");
            Common.SongNumNullView = Common.getConfigValue("SongNumNullView");
            Common.SearchOnlineType = Common.getConfigValue("SearchOnlineType");
            Common.DBVersion = Common.getConfigValue("DBVersion");
        }

        /// <summary>
        /// 删除升级包
        /// </summary>
        private static void DeleteCab()
        {
            // Each file is checked for existence before deletion, so absent files are skipped;
            // every path is ProgramPath joined by a backslash.
            if (System.IO.File.Exists(Common.ProgramPath + "\\NETCFv35.wm.armv4i.cab"))
            {
                System.IO.File.Delete(Common.ProgramPath + "\\NETCFv35.wm.armv4i.cab");
            }
            if (System.IO.File.Exists(Common.ProgramPath + "\\sqlce.ppc.wce5.armv4i.cab"))
            {
                System.IO.File.Delete(Common.ProgramPath + "\\sqlce.ppc.wce5.armv4i.cab");
            }
            if (System.IO.File.Exists(Common.ProgramPath + "\\multicab.exe"))
            {
                System.IO.File.Delete(Common.ProgramPath + "\\multicab.exe");
            }
            if (System.IO.File.Exists(Common.ProgramPath + "\\MCSetup.dll"))
            {
                System.IO.File.Delete(Common.ProgramPath + "\\MCSetup.dll");
            }
        }
    }
}
