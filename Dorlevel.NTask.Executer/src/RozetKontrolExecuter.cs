/*
 * Awards gamification badges to users of each current-year root company listed in SIRKETLER30. Run
 * clears the shared users list and then calls three steps in order. OrtalamalariHesapla builds
 * per-module/program averages in TBLROZETDEGER, but only when that table is empty.
 * RozetleriHesapla reads the NSF_OYUNLASTIRMA rows of each enabled company, compares each value
 * with a fixed threshold or a cached average, and inserts the qualifying badges into
 * TBLKULLANICIROZET. istatistikGuncelle then runs each online company's statistics procedure. The
 * distinct users who got a badge are returned as the result, and an empty list turns notification
 * off.
 */
using Dorlevel.Common.Interface;
using Dorlevel.Common.Models;
using Dorlevel.Database.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Dorlevel.NTask.Executer
{
    internal class RozetKontrolExecuter : ITaskExecuter
    {
        /// <summary>
        /// Static, so it is shared by all instances and outlives a run. Run clears it first, and
        /// RozetKaydet adds each rewarded user ID once, giving the list returned as Result.
        /// </summary>
        private static List<int> users = new List<int>();

        /// <summary>
        /// One queued badge award. ModulNo and ProgNo stay -1 for badges not tied to a
        /// module/program, which are RozetEkle's defaults.
        /// </summary>
        private struct RozetInfo
        {
            public int RozetID, UserID, ModulNo, ProgNo;
        }

        /// <summary>
        /// Escapes a value for a single-quoted SQL literal by doubling each quote, e.g. O'Brien
        /// becomes O''Brien; null becomes an empty string.
        /// </summary>
        private static string SqlMetin(string deger)
        {
            return deger == null ? "" : deger.Replace("'", "''");
        }

        /// <summary>
        /// Wraps a database name in brackets for use as an identifier and doubles any ] inside,
        /// e.g. a]b becomes [a]]b]; null gives [].
        /// </summary>
        private static string SqlAd(string deger)
        {
            return "[" + (deger ?? "").Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Each online company database, plus up to two predecessor-year databases, runs
        /// NSP_SIRKETBUL_ROZET. Whatever TBLROZETDEGER then holds is collapsed into one averaged
        /// row per MODULNO/PROGNO.
        /// </summary>
        private static void OrtalamalariHesapla()
        {
            using (var repo = new GenericCustomRepo("DORLEVEL"))
            {
                DataTable dT = repo.ExecuteCustomSQL("SELECT COUNT(*) FROM TBLROZETDEGER");
                // Any existing row skips the whole step, so averages are built once and are not
                // refreshed while the table has data.
                if (Convert.ToInt32(dT.Rows[0][0]) > 0) return;

                dT = repo.ExecuteCustomSQL("SELECT * FROM SIRKETLER30 WHERE DEVSIRKET IS NULL AND SIRKETYILI=YEAR(GETDATE())");
                // A result led by an AfRowCo column stops the step here, as it does after the
                // later queries in this method.
                if (dT.Columns.IndexOf("AfRowCo") == 0) return;

                string sirketName = "";
                //Rozet degerleri icin istatistikleri bul
                foreach (DataRow dr in dT.Rows)
                {
                    sirketName = dr["SIRKET"].ToString();
                    DataTable dbState = repo.ExecuteCustomSQL("SELECT name, state_desc FROM sys.databases where name='" + SqlMetin(sirketName) + "'");
                    if (dbState.Columns.IndexOf("AfRowCo") == 0) continue;
                    // Only a database that exists and reports state ONLINE is used; a name with no
                    // sys.databases row gives zero rows and is skipped.
                    if (dbState.Rows.Count > 0 && dbState.Rows[0]["state_desc"].ToString() == "ONLINE")
                    {
                        repo.ExecuteCustomSQL("EXEC " + SqlAd(sirketName) + "..NSP_SIRKETBUL_ROZET");
                        // Walks back the chain of predecessor companies for up to two years,
                        // moving sirketName on each pass. With company A in year Y, pass 1 finds B
                        // for Y-1 whose DEVSIRKET is A, and pass 2 finds C for Y-2 whose DEVSIRKET
                        // is B.
                        for (int i = 1; i <= 2; i++)
                        {
                            DataTable devSirket = repo.ExecuteCustomSQL("SELECT * FROM SIRKETLER30 WHERE DEVSIRKET ='" + SqlMetin(sirketName) + "' AND SIRKETYILI=YEAR(GETDATE())-" + i.ToString());
                            if (devSirket.Columns.IndexOf("AfRowCo") == 0)
                            {
                                // No predecessor ends the chain for this company.
                                break;
                            }
                            sirketName = devSirket.Rows[0]["SIRKET"].ToString();
                            dbState = repo.ExecuteCustomSQL("SELECT name, state_desc FROM sys.databases where name='" + SqlMetin(sirketName) + "'");
                            // The procedure runs only when the result has no AfRowCo column and
                            // the database is online. An offline predecessor is skipped, but the
                            // chain still continues from its name.
                            if (dbState.Columns.IndexOf("AfRowCo") == -1 && dbState.Rows.Count > 0 && dbState.Rows[0]["state_desc"].ToString() == "ONLINE")
                            {
                                repo.ExecuteCustomSQL("EXEC " + SqlAd(sirketName) + "..NSP_SIRKETBUL_ROZET");
                            }
                        }
                    }
                }

                // Averages H, A and Y for each MODULNO/PROGNO over all rows gathered above, and
                // keeps only the groups whose Y average is positive.
                dT = repo.ExecuteCustomSQL("SELECT R.MODULNO,R.PROGNO,AVG(R.HDEGER),AVG(R.ADEGER),AVG(R.YDEGER) FROM TBLROZETDEGER R GROUP BY R.MODULNO,R.PROGNO HAVING AVG(R.YDEGER)>0");
                if (dT.Columns.IndexOf("AfRowCo") == 0) return;
                // The raw rows are deleted only after the averages are held in dT. They are then
                // replaced by one row per kept group.
                repo.ExecuteCustomSQL("DELETE FROM TBLROZETDEGER");
                foreach (DataRow dr in dT.Rows)
                {
                    repo.ExecuteCustomSQL("INSERT INTO TBLROZETDEGER VALUES(" + dr[0].ToString() + "," + dr[1].ToString() + "," + dr[2].ToString() + "," + dr[3].ToString() + "," + dr[4].ToString() + ")");
                }
            }
        }

        /// <summary>
        /// Averages keyed as mno|#|pno|#|kind, where kind is h, a or y. It is static and Run never
        /// clears it, so loaded values stay for the life of the process.
        /// </summary>
        private static Dictionary<string, int> OrtDic = new Dictionary<string, int>();
        /// <summary>
        /// On a cache miss it loads all three kinds for the pair in one query and applies floors: H
        /// of 0 becomes 50, A below 50 becomes 200, and Y below 200 becomes 2000. Stored values 0,
        /// 40 and 150 give 50, 200 and 2000, while 30, 80 and 900 stay as they are.
        /// </summary>
        private static int OrtalamaDegerGetir(int mno, int pno, char tur)
        {
            int deger = 0;

            if (OrtDic.TryGetValue(mno.ToString() + "|#|" + pno.ToString() + "|#|" + tur.ToString(), out deger))
            {
                return deger;
            }
            else
            {
                using (var repo = new GenericCustomRepo("DORLEVEL"))
                {
                    DataTable dT = repo.ExecuteCustomSQL("SELECT CASE T.H WHEN 0 THEN 50 ELSE T.H END ," +
                        "CASE WHEN T.A<50 THEN 200 ELSE T.A END ,CASE WHEN T.Y<200 THEN 2000 ELSE T.Y END  " +
                        "FROM (SELECT ISNULL(HDEGER,0) H,ISNULL(ADEGER,0) A,ISNULL(YDEGER,0) Y FROM TBLROZETDEGER WHERE MODULNO=" + mno.ToString() +
                        " AND PROGNO=" + pno.ToString() + ")T");
                    // An AfRowCo-led result caches the defaults 50, 200 and 2000 and also inserts
                    // them as a TBLROZETDEGER row. That insert makes the table non-empty, so
                    // OrtalamalariHesapla skips its rebuild on later runs.
                    if (dT.Columns.IndexOf("AfRowCo") == 0)
                    {
                        OrtDic.Add(mno.ToString() + "|#|" + pno.ToString() + "|#|h", 50);
                        OrtDic.Add(mno.ToString() + "|#|" + pno.ToString() + "|#|a", 200);
                        OrtDic.Add(mno.ToString() + "|#|" + pno.ToString() + "|#|y", 2000);
                        repo.ExecuteCustomSQL("INSERT INTO TBLROZETDEGER VALUES(" + mno.ToString() + "," + pno.ToString() + ",50,200,2000)");
                    }
                    else
                    {
                        // If several rows match the pair, only the first is used.
                        OrtDic.Add(mno.ToString() + "|#|" + pno.ToString() + "|#|h", Convert.ToInt32(dT.Rows[0][0]));
                        OrtDic.Add(mno.ToString() + "|#|" + pno.ToString() + "|#|a", Convert.ToInt32(dT.Rows[0][1]));
                        OrtDic.Add(mno.ToString() + "|#|" + pno.ToString() + "|#|y", Convert.ToInt32(dT.Rows[0][2]));
                    }
                }
                // Reads back the kind that was asked for. A tur other than h, a or y finds no key
                // and returns 0.
                OrtDic.TryGetValue(mno.ToString() + "|#|" + pno.ToString() + "|#|" + tur.ToString(), out deger);
                return deger;
            }
        }
        /// <summary>
        /// Only queues the badge in rozetler; the caller writes the list with RozetKaydet.
        /// </summary>
        private static void RozetEkle(List<RozetInfo> rozetler, int RozetID, int UserID, GenericCustomRepo repo, int ModulNo = -1, int ProgNo = -1)
        {
            // Only these badge IDs are checked against TBLKULLANICIROZET before queuing. Any other
            // badge is queued again on each row that meets its rule.
            List<int> nottuplemeliRozetler = new List<int>() { 10, 11, 12, 13, 19, 20, 21, 22 };

            RozetInfo ri;
            //daha önceden atama yapılmışsa gec
            if (nottuplemeliRozetler.Contains(RozetID))
            {
                // Checks only rows already saved. The same badge queued earlier in rozetler is not
                // seen by this check.
                DataTable dT = repo.ExecuteCustomSQL("SELECT * FROM TBLKULLANICIROZET WHERE USERID=" + UserID.ToString() + " AND ROZETID=" + RozetID.ToString());
                // Any result not led by an AfRowCo column counts as an existing award, and the
                // badge is not queued.
                if (dT.Columns.IndexOf("AfRowCo") != 0)
                {
                    return;
                }
            }
            
            ri.RozetID = RozetID;
            ri.UserID = UserID;
            ri.ModulNo = ModulNo;
            ri.ProgNo = ProgNo;
            rozetler.Add(ri);
        }
        /// <summary>
        /// Inserts each queued award with a leading 0 column, its module/program and today's date,
        /// and records the user.
        /// </summary>
        private static void RozetKaydet(List<RozetInfo> rozetler, GenericCustomRepo repo)
        {
            // The repository belongs to the caller, which goes on using it for the next company.
            {
                foreach (RozetInfo ri in rozetler)
                {
                    repo.ExecuteCustomSQL("INSERT INTO TBLKULLANICIROZET VALUES(" + "0," + ri.UserID.ToString() + "," + ri.RozetID.ToString() + ","
                        + ri.ModulNo.ToString() + "," + ri.ProgNo.ToString() + ",CONVERT(date,GETDATE()) )");

                    // Keeps users distinct, so a user with several badges appears once in the
                    // result.
                    if (!users.Contains(ri.UserID)) users.Add(ri.UserID);
                }
            }
        }

        /// <summary>
        /// A company goes on only if PRGOZELPRM holds its GENEL/OYUNLASTIRMA parameter and its own
        /// TBLPARAM has OYUNLASTIRMA = 'E'. Its NSF_OYUNLASTIRMA rows are then turned into badges
        /// by TIP and saved before the next company.
        /// </summary>
        private static void RozetleriHesapla()  
        {
            using (var reposirketler = new GenericCustomRepo("DORLEVEL"))
            {
                DataTable dT = reposirketler.ExecuteCustomSQL("SELECT * FROM SIRKETLER30 WHERE DEVSIRKET IS NULL AND SIRKETYILI=YEAR(GETDATE())");
                if (dT.Columns.IndexOf("AfRowCo") == 0) return;

                foreach (DataRow dr in dT.Rows)
                {
                    DataTable dT2 = reposirketler.ExecuteCustomSQL("select * from DORLEVEL..PRGOZELPRM P WHERE P.PAKETNO = 0 AND P.SIRKET_KODU ='" + SqlMetin(dr["SIRKET"].ToString()) + "'"
                                                                    + " AND P.GRUPKOD = 'GENEL' AND P.ANAHTAR = 'OYUNLASTIRMA'");
                    // An AfRowCo-led result skips the company, here and after the next two
                    // queries.
                    if (dT2.Columns.IndexOf("AfRowCo") == 0) continue;
                    else
                    {
                        dT2 = reposirketler.ExecuteCustomSQL("select * from " + SqlAd(dr["SIRKET"].ToString()) + "..TBLPARAM T WHERE T.OYUNLASTIRMA = 'E'");
                        if (dT2.Columns.IndexOf("AfRowCo") == 0)
                        {
                            continue;
                        }

                        dT2 = reposirketler.ExecuteCustomSQL("SELECT * FROM " + SqlAd(dr["SIRKET"].ToString()) + "..NSF_OYUNLASTIRMA() ORDER BY TIP,USERID,MNO,PNO");
                        if (dT2.Columns.IndexOf("AfRowCo") == 0)
                        {
                            continue;
                        }
                        // A new list for each company, so RozetKaydet writes only this company's
                        // awards.
                        List<RozetInfo> rozetler = new List<RozetInfo>();
                        foreach (DataRow dr2 in dT2.Rows)
                        { 
                            // TIP picks the badge and its rule, and DEGER is the value compared. A
                            // TIP outside 1 to 22 queues nothing.
                            switch (Convert.ToInt32(dr2["TIP"]))
                            {
                                // Types 1 to 3 compare DEGER with the pair's average of kind h, a
                                // or y. With an h average of 50, a DEGER of 50 qualifies and 49
                                // does not.
                                case 1:
                                    if (Convert.ToInt32(dr2["DEGER"]) >= OrtalamaDegerGetir(Convert.ToInt32(dr2["MNO"]), Convert.ToInt32(dr2["PNO"]), 'h'))
                                        RozetEkle(rozetler, 1, Convert.ToInt32(dr2["USERID"]), reposirketler, Convert.ToInt32(dr2["MNO"]), Convert.ToInt32(dr2["PNO"]));
                                    break;
                                case 2:
                                    if (Convert.ToInt32(dr2["DEGER"]) >= OrtalamaDegerGetir(Convert.ToInt32(dr2["MNO"]), Convert.ToInt32(dr2["PNO"]), 'a'))
                                        RozetEkle(rozetler, 2, Convert.ToInt32(dr2["USERID"]), reposirketler, Convert.ToInt32(dr2["MNO"]), Convert.ToInt32(dr2["PNO"]));
                                    break;
                                case 3:
                                    if (Convert.ToInt32(dr2["DEGER"]) >= OrtalamaDegerGetir(Convert.ToInt32(dr2["MNO"]), Convert.ToInt32(dr2["PNO"]), 'y'))
                                        RozetEkle(rozetler, 3, Convert.ToInt32(dr2["USERID"]), reposirketler, Convert.ToInt32(dr2["MNO"]), Convert.ToInt32(dr2["PNO"]));
                                    break;
                                // Types 4 to 9 use a fixed threshold of 10, use the TIP itself as
                                // the badge ID, and record the row's module and program.
                                case 4:
                                case 5:
                                case 6:
                                case 7:
                                case 8:
                                case 9:
                                    if (Convert.ToInt32(dr2["DEGER"]) >= 10)
                                        RozetEkle(rozetler, Convert.ToInt32(dr2["TIP"]), Convert.ToInt32(dr2["USERID"]), reposirketler, Convert.ToInt32(dr2["MNO"]), Convert.ToInt32(dr2["PNO"]));
                                    break;
                                // From this type on, badges are not tied to a module/program, so
                                // ModulNo and ProgNo stay -1.
                                case 10:
                                    if (Convert.ToInt32(dr2["DEGER"]) >= 250)
                                        RozetEkle(rozetler, 10, Convert.ToInt32(dr2["USERID"]), reposirketler);
                                    break;
                                case 11:
                                    if (Convert.ToInt32(dr2["DEGER"]) >= 500)
                                        RozetEkle(rozetler, 11, Convert.ToInt32(dr2["USERID"]), reposirketler);
                                    break;
                                case 12:
                                    if (Convert.ToInt32(dr2["DEGER"]) >= 1000)
                                        RozetEkle(rozetler, 12, Convert.ToInt32(dr2["USERID"]), reposirketler);
                                    break;
                                case 13:
                                    if (Convert.ToInt32(dr2["DEGER"]) >= 5000)
                                        RozetEkle(rozetler, 13, Convert.ToInt32(dr2["USERID"]), reposirketler);
                                    break;
                                case 14:
                                    if (Convert.ToInt32(dr2["DEGER"]) >= 10)
                                        RozetEkle(rozetler, 14, Convert.ToInt32(dr2["USERID"]), reposirketler);
                                    break;
                                case 15:
                                    if (Convert.ToInt32(dr2["DEGER"]) >= 100)
                                        RozetEkle(rozetler, 15, Convert.ToInt32(dr2["USERID"]), reposirketler);
                                    break;
                                // These are the only types awarded for low values: a DEGER of -10
                                // qualifies, while -9 does not.
                                case 16:
                                case 17:
                                case 18:
                                    if (Convert.ToInt32(dr2["DEGER"]) <= -10)
                                        RozetEkle(rozetler, Convert.ToInt32(dr2["TIP"]), Convert.ToInt32(dr2["USERID"]), reposirketler);
                                    break;
                                case 19:
                                    if (Convert.ToInt32(dr2["DEGER"]) >= 50)
                                        RozetEkle(rozetler, 19, Convert.ToInt32(dr2["USERID"]), reposirketler);
                                    break;
                                case 20:
                                    if (Convert.ToInt32(dr2["DEGER"]) >= 100)
                                        RozetEkle(rozetler, 20, Convert.ToInt32(dr2["USERID"]), reposirketler);
                                    break;
                                case 21:
                                    if (Convert.ToInt32(dr2["DEGER"]) >= 500)
                                        RozetEkle(rozetler, 21, Convert.ToInt32(dr2["USERID"]), reposirketler);
                                    break;
                                case 22:
                                    if (Convert.ToInt32(dr2["DEGER"]) >= 1000)
                                        RozetEkle(rozetler, 22, Convert.ToInt32(dr2["USERID"]), reposirketler);
                                    break;
                            }
                        }

                        // Saves through the same repository that lists the companies; it stays
                        // open for the next company.
                        RozetKaydet(rozetler, reposirketler);
                    }
                }
            }
        }
        /// <summary>
        /// Runs NSP_ISTATISTIKGUNCELLE in each current-year root company database that is ONLINE.
        /// Companies whose state result is led by AfRowCo or that are not online are skipped.
        /// </summary>
        private static void istatistikGuncelle() 
        {
            using (var repo = new GenericCustomRepo("DORLEVEL"))
            {
                DataTable dT = repo.ExecuteCustomSQL("SELECT * FROM SIRKETLER30 WHERE DEVSIRKET IS NULL AND SIRKETYILI=YEAR(GETDATE())");
                if (dT.Columns.IndexOf("AfRowCo") == 0) return;

                string sirketName = "";
                foreach (DataRow dr in dT.Rows)
                {
                    sirketName = dr["SIRKET"].ToString();
                    DataTable dbState = repo.ExecuteCustomSQL("SELECT name, state_desc FROM sys.databases where name='" + SqlMetin(sirketName) + "'");
                    if (dbState.Columns.IndexOf("AfRowCo") == 0) continue;
                    if (dbState.Rows.Count > 0 && dbState.Rows[0]["state_desc"].ToString() == "ONLINE")
                    {
                        repo.ExecuteCustomSQL("EXEC " + SqlAd(sirketName) + "..NSP_ISTATISTIKGUNCELLE");
                    }
                }
            }
        }
        /// <summary>
        /// Any exception from the three steps ends the run and is returned as an Error result
        /// carrying the exception.
        /// </summary>
        public ITaskExecuteResult Run(ITaskSettings pTaskSettings)
        {
            try
            {
                // users is static, so IDs left from the previous run are dropped first.
                users.Clear();
                pTaskSettings.SendNotification = true;

                OrtalamalariHesapla();
                RozetleriHesapla();
                istatistikGuncelle();

                // Notification was switched on above and is turned off only when nobody received a
                // badge.
                if (users.Count==0)
                    pTaskSettings.SendNotification = false;

                return new TaskExecuteResult { Status = Common.Enum.CodeExecuteStatus.Success, Result = users };
            }
            catch (Exception e)
            {
                return new TaskExecuteResult { Status = Common.Enum.CodeExecuteStatus.Error, ExecuterEx = e };
            }
        }
    }
}
