/*
 * What every form shares: the program's folder and data file, the connection string for the
 * current database layout, the settings that StartUp reads from the config table and Option saves,
 * and the cipher that turns each record of an album file (.bsf) or song file (song.asd) into one
 * line of text and back.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Data.SqlServerCe;

namespace BestSinger
{
    static class Common
    {
        // 프로그램 정보
        public static string ProgramsTitle = "송북 베스트싱어";
        public static string Version = "2.0";
        public static string BuildNumber = "1";

        // 프로그램 폴더 (파일 이름은 역슬래시로 붙임)
        public static string ProgramPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        // 데이터 파일 이름 (v2, 이전 이름은 Song.sdf)
        public static string DataFileName = "BestSinger.sdf";

        // 데이터베이스 버전 (StartUp 이 저장된 값을 읽기 전까지 "2")
        public static string DBVersion = "2";

        // 데이터베이스 암호, 파일 암호화 키
        public static byte[] DBPasswordByte = Encoding.ASCII.GetBytes("BestSinger@v2key");

        // 설정값
        public static string SongUpdateDate = "";
        public static string SongCountTJ = "0";
        public static string SongCountKY = "0";
        public static string SongSearchType = "left";
        public static string SearchAddTabMove = "Y";
        public static string SongNumNullView = "N";
        public static string SearchOnlineType = "all";

        /// <summary>
        /// 연결 문자열 (v1 데이터베이스는 암호 없음)
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                string source = "Data Source=" + ProgramPath + "\\" + DataFileName;
                if (DBVersion == "1")
                {
                    return source;
                }
                return source + ";Password=" + Encoding.ASCII.GetString(DBPasswordByte);
            }
        }

        /// <summary>
        /// 검색방식 콤보 번호 (left 0, all 1)
        /// </summary>
        public static int SongSearchTypeCode
        {
            get { return SongSearchType == "all" ? 1 : 0; }
        }

        /// <summary>
        /// 온라인 검색방식 콤보 번호 (all 0, data 1, site 2)
        /// </summary>
        public static int SearchOnlineTypeCode
        {
            get
            {
                if (SearchOnlineType == "data")
                {
                    return 1;
                }
                if (SearchOnlineType == "site")
                {
                    return 2;
                }
                return 0;
            }
        }

        /// <summary>
        /// 온라인 자료 페이지 번호
        /// </summary>
        public static string WebDataBuildNumber(string name)
        {
            if (name == "songupdate")
            {
                return "2";
            }
            return "1";
        }

        /// <summary>
        /// 설정값 읽기 (없으면 "")
        /// </summary>
        public static string getConfigValue(string code)
        {
            string value = "";

            SqlCeConnection con = new SqlCeConnection(ConnectionString);
            con.Open();
            SqlCeCommand cmd = new SqlCeCommand();
            cmd.Connection = con;
            cmd.CommandText = "SELECT TOP (1) value FROM config WHERE code = @code";
            cmd.Parameters.AddWithValue("@code", code);
            SqlCeDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                value = dr["value"].ToString();
            }
            dr.Close();
            con.Close();

            return value;
        }

        /// <summary>
        /// 한 줄 암호화
        /// </summary>
        public static string EncryptString(string text, byte[] key)
        {
            ICryptoTransform transform = new RijndaelManaged().CreateEncryptor(key, key);
            byte[] data = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(transform.TransformFinalBlock(data, 0, data.Length));
        }

        /// <summary>
        /// 한 줄 복호화
        /// </summary>
        public static string DecryptString(string text, byte[] key)
        {
            ICryptoTransform transform = new RijndaelManaged().CreateDecryptor(key, key);
            byte[] data = Convert.FromBase64String(text);
            return Encoding.UTF8.GetString(transform.TransformFinalBlock(data, 0, data.Length));
        }
    }
}
