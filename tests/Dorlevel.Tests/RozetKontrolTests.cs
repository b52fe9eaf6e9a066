/*
 * Runs the badge-check executer the way the task host does, against data reloaded before every
 * test, then checks what it returns (the awarded users and the notification flag) and what it
 * writes: badge rows and averages in DORLEVEL and a statistics row in each company database. Some
 * tests first change the company list or the settings to cover a company without a database and
 * gamification switched off.
 */
using Dorlevel.Common.Enum;
using Dorlevel.Common.Interface;

namespace Dorlevel.Tests;

/// <summary>
/// The badge check against the SQL Server stand-in, on the data of 009's example/sql/data.sql.
/// </summary>
[Collection("SqlServer")]
public class RozetKontrolTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from freshly loaded badge
    /// data.
    /// </summary>
    public RozetKontrolTests() => SqlScripts.Rozet(Sql.Folder("rozet"));

    /// <summary>
    /// SendNotification is read back from the settings object because the executer sets it there
    /// rather than returning it; a failed run fails the test with the executer's exception as the
    /// message.
    /// </summary>
    static (List<int> Users, bool Notify) Run()
    {
        var settings = new HostTaskSettings();
        ITaskExecuteResult result = HostTaskSettings.Create("RozetKontrolExecuter").Run(settings);
        Assert.True(result.Status == CodeExecuteStatus.Success, result.ExecuterEx?.ToString());
        return (((List<int>)result.Result).ToList(), settings.SendNotification);
    }

    /// <summary>
    /// Rows are ordered by user then badge and flattened to "user:badge:module/prog", so tests can
    /// compare exact arrays; the where clause is pasted into the SQL as written.
    /// </summary>
    static string[] Badges(string where = "OKUNDU = 0") =>
        Sql.Rows("DORLEVEL", "SELECT USERID, ROZETID, MODULNO, PROGNO FROM TBLKULLANICIROZET WHERE " + where + " ORDER BY USERID, ROZETID").Rows
            .Cast<System.Data.DataRow>().Select(r => $"{r[0]}:{r[1]}:{r[2]}/{r[3]}").ToArray();

    /// <summary>
    /// Reads the first cell of the first row as an int, for COUNT(*) and single-value queries.
    /// </summary>
    static int Count(string db, string sql) => Convert.ToInt32(Sql.Rows(db, sql).Rows[0][0]);

    [Fact]
    public void Run_awards_the_badges_of_every_company_with_gamification_on_and_refreshes_statistics()
    {
        var (users, notify) = Run();

        // ROZA then ROZB; ROZC has gamification off. User 2's 150 is under the average 200, user 3's
        // 1999 under the floor 2000, user 2's -9 not low enough, TIP 23 is no badge, and user 5
        // already holds badge 11.
        Assert.Equal(new[] { 1, 2, 3, 8, 7 }, users);
        Assert.True(notify);
        Assert.Equal(new[] { "1:1:1/1", "1:2:1/1", "1:10:-1/-1", "2:3:2/5", "3:4:1/1", "3:16:-1/-1", "7:14:-1/-1", "8:1:3/1" }, Badges());
        Assert.Equal(1, Count("ROZA", "SELECT COUNT(*) FROM ISTATISTIK"));
        Assert.Equal(1, Count("ROZB", "SELECT COUNT(*) FROM ISTATISTIK"));
        Assert.Equal(1, Count("ROZC", "SELECT COUNT(*) FROM ISTATISTIK"));
    }

    [Fact]
    public void Averages_are_rebuilt_over_each_company_and_its_predecessors_with_the_floors_for_missing_pairs()
    {
        Run();

        var averages = Sql.Rows("DORLEVEL", "SELECT MODULNO, PROGNO, HDEGER, ADEGER, YDEGER FROM TBLROZETDEGER ORDER BY MODULNO, PROGNO").Rows
            .Cast<System.Data.DataRow>().Select(r => string.Join(",", r.ItemArray)).ToArray();
        // 1/1 over ROZA, ROZA_1 and ROZA_2; 3/1 (no YDEGER) drops out and comes back with the defaults
        // when ROZB's user 8 is measured against it.
        Assert.Equal(new[] { "1,1,200,500,5000", "2,5,0,10,100", "3,1,50,200,2000" }, averages);
    }

    [Fact]
    public void A_listed_company_without_a_database_is_skipped_and_the_others_still_counted()
    {
        // ROZX is listed first, so the checks below show that the companies after the missing
        // database are still processed.
        SqlScripts.Execute("DORLEVEL", "DELETE FROM SIRKETLER30 WHERE SIRKET IN ('ROZA', 'ROZB', 'ROZC') "
            + "INSERT INTO SIRKETLER30 VALUES ('ROZX', YEAR(GETDATE()), NULL, 'No database') "
            + "INSERT INTO SIRKETLER30 VALUES ('ROZA', YEAR(GETDATE()), NULL, 'Badge company A') "
            + "INSERT INTO SIRKETLER30 VALUES ('ROZB', YEAR(GETDATE()), NULL, 'Badge company B') "
            + "INSERT INTO SIRKETLER30 VALUES ('ROZC', YEAR(GETDATE()), NULL, 'Badge company C')");

        Run();

        Assert.Equal(200, Count("DORLEVEL", "SELECT HDEGER FROM TBLROZETDEGER WHERE MODULNO = 1 AND PROGNO = 1"));
        Assert.Equal(1, Count("ROZC", "SELECT COUNT(*) FROM ISTATISTIK"));
    }

    [Fact]
    public void A_second_run_gives_the_once_only_badges_once_and_the_others_again()
    {
        // Running twice shows which badges the second run awards again and which it does not.
        Run();
        var (users, _) = Run();

        Assert.Equal(new[] { 1, 2, 3, 8, 7 }, users);
        Assert.Equal(1, Count("DORLEVEL", "SELECT COUNT(*) FROM TBLKULLANICIROZET WHERE USERID = 1 AND ROZETID = 10"));
        Assert.Equal(2, Count("DORLEVEL", "SELECT COUNT(*) FROM TBLKULLANICIROZET WHERE USERID = 3 AND ROZETID = 4"));
        Assert.Equal(1, Count("DORLEVEL", "SELECT COUNT(*) FROM TBLKULLANICIROZET WHERE USERID = 5 AND ROZETID = 11"));
    }

    [Fact]
    public void With_gamification_off_everywhere_nobody_is_notified()
    {
        // With no parameter rows for any ROZ company, gamification is off everywhere.
        SqlScripts.Execute("DORLEVEL", "DELETE FROM PRGOZELPRM WHERE SIRKET_KODU LIKE 'ROZ%'");

        var (users, notify) = Run();

        Assert.Empty(users);
        Assert.False(notify);
        Assert.Empty(Badges());
    }
}
