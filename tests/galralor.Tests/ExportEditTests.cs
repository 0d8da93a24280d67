/*
 * Drives the export and score-editing forms as a user would and checks what reaches the workbook
 * and the database. Export sets up frmExport and clicks its button while Ui.Run answers the
 * message boxes, and Rows reads the written sheet back as strings. OpenEditor and Type drive
 * frmEditScore, whose labels recompute scores when a box is left and whose OK button validates the
 * boxes before saving. Each fact gets a fresh seeded database and its own temporary .xlsx path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dalrara.galralor.client;
using dalrara.galralor.client.IO;
using NPOI.XSSF.UserModel;
using Xunit;

namespace galralor.Tests
{
    public class ExportEditTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps facts from sharing a file; File.Delete in Dispose does not
        /// throw when the export never wrote one.
        /// </summary>
        private readonly string mFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("n") + ".xlsx");

        public ExportEditTests()
        {
            TestDb.Reset();
            TestDb.Seed();
        }

        public void Dispose()
        {
            File.Delete(mFile);
        }

        /// <summary>
        /// Text of the row that unregistered exports append after their data, even when fewer than
        /// 100 rows were written.
        /// </summary>
        private const string Notice = "本软件尚未注册，最多只能导出100条数据。如需导出全部数据，请先注册本软件。";

        /// <summary>
        /// Exports through frmExport's button as the main window sets it up; returns the message
        /// boxes' texts.
        /// </summary>
        internal static List<string> Export(ExportType type, string file, bool hasScore = false, DataTable grid = null)
        {
            using (frmExport frm = new frmExport())
            {
                frm.ExportType = type;
                frm.GridData = grid;
                frm.Show();
                Ui.Find<TextBox>(frm, "txtFile").Text = file;
                Ui.Find<CheckBox>(frm, "cbHasScore").Checked = hasScore;
                return Ui.Run("OK", () =>
                {
                    // Under Mono, opening the written workbook with Process.Start throws.
                    try { Ui.Find<Button>(frm, "btnExport").PerformClick(); }
                    catch (Win32Exception) { }
                });
            }
        }

        /// <summary>
        /// Reads every cell through StringCellValue, so each exported cell has to be text or blank;
        /// NPOI throws on a numeric cell.
        /// </summary>
        internal static List<string[]> Rows(string file)
        {
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                NPOI.SS.UserModel.ISheet sheet = new XSSFWorkbook(fs).GetSheetAt(0);
                List<string[]> rows = new List<string[]>();
                for (int r = 0; r <= sheet.LastRowNum; r++)
                    rows.Add(sheet.GetRow(r).Cells.Select(c => c.StringCellValue).ToArray());
                return rows;
            }
        }

        [Fact]
        public void ClassAndStudentExportsWriteTheirQueries()
        {
            Export(ExportType.SchoolClass, mFile);
            List<string[]> rows = Rows(mFile);
            Assert.Equal("年级编号,班级编号,班级名称", string.Join(",", rows[0]));
            // Classes come ordered by grade and then code, and the notice follows the three data
            // rows at index 4.
            Assert.Equal(new[] { "41,0101,计算机1班", "41,0201,英语1班", "42,0102,计算机2班" }, rows.Skip(1).Take(3).Select(r => string.Join(",", r)));
            Assert.Equal(Notice, rows[4][0]);
            File.Delete(mFile);
            Export(ExportType.Student, mFile);
            rows = Rows(mFile);
            Assert.Equal("班级编号,班级名称,学籍号,民族代码,姓名,性别,出生日期,学生来源,身份证号,家庭住址", string.Join(",", rows[0]));
            // Row 2 holds S2 of class 0101; its birth date is written without zero padding.
            Assert.Equal("0101,计算机1班,S2,3,李四,女,2004-2-3,110105,11010519491231002X,北京市", string.Join(",", rows[2]));
            Assert.Equal("S3", rows[3][2]);
        }

        [Fact]
        public void ScoreExportsFormatTimesAndFilterByScore()
        {
            // With hasScore checked, only students with scores are exported, so S3 is left out and
            // the notice follows S2.
            Export(ExportType.ReportScore, mFile, true);
            List<string[]> rows = Rows(mFile);
            Assert.Equal(27, rows[0].Length);
            Assert.Equal(new[] { "S1", "S2" }, rows.Skip(1).Take(2).Select(r => r[3]));
            Assert.Equal(Notice, rows[3][0]);
            // S1's columns 11 to 20 hold one-decimal height and weight and a two-decimal jump. Two
            // of them are empty cells, and the timed items are written with ′ and ″ marks.
            Assert.Equal("175.0,65.0,4500,7″2,2.40,15.0,,3′10,,21", string.Join(",", rows[1].Skip(11).Take(10)));
            Assert.Equal("3′50", rows[2][17]);
            File.Delete(mFile);
            // SchoolTotal lists every student, S3 included, and appends total and grade after the
            // same 27 columns, matching the edit form's 90.8.
            Export(ExportType.SchoolTotal, mFile);
            rows = Rows(mFile);
            Assert.Equal("总分,等级", string.Join(",", rows[0].Skip(27)));
            Assert.Equal("90.8,优秀", string.Join(",", rows[1].Skip(27)));
            Assert.Equal(new[] { "S1", "S2", "S3" }, rows.Skip(1).Take(3).Select(r => r[3]));
        }

        [Fact]
        public void GridExportWritesTheMainWindowsTable()
        {
            // Grid writes the DataTable passed as GridData, here the one the main window loads for
            // C3, with the same time formatting.
            Export(ExportType.Grid, mFile, false, SysGlobal.gDB.LoadTestScore("C3"));
            List<string[]> rows = Rows(mFile);
            Assert.Equal("学号", rows[0][0]);
            Assert.Equal("S1,张三,男,计算机1班,175.0", string.Join(",", rows[1].Take(5)));
            Assert.Equal("3′50", rows[2][10]);
            Assert.Equal(Notice, rows[3][0]);
        }

        [Fact]
        public void ExportRefusesAPathThatIsNotXlsx()
        {
            // A path not ending in .xlsx gets one message and no file.
            Assert.Equal(new[] { "请选择有效的Excel文件保存导出数据." }, Export(ExportType.Student, Path.ChangeExtension(mFile, ".xls")));
            Assert.False(File.Exists(Path.ChangeExtension(mFile, ".xls")));
        }

        [Fact]
        public void UnregisteredExportStopsAtOneHundredRows()
        {
            // Student is refilled with 101 students in class 3 to pass the 100-row limit.
            TestDb.Exec("Delete From Student");
            for (int i = 0; i < 101; i++)
                TestDb.Exec(string.Format("Insert Into Student(Code,RealName,Sex,ClassID,Grade) Values('N{0:000}','学生','男',3,41)", i));
            Export(ExportType.Student, mFile);
            List<string[]> rows = Rows(mFile);
            // The header, 100 students N000 to N099 and the notice make 102 rows, so N100 is
            // dropped; the notice row is merged across the ten student columns A to J.
            Assert.Equal(102, rows.Count);
            Assert.Equal("N099", rows[100][2]);
            Assert.Equal(Notice, rows[101][0]);
            using (FileStream fs = new FileStream(mFile, FileMode.Open, FileAccess.Read))
                Assert.Equal("A102:J102", new XSSFWorkbook(fs).GetSheetAt(0).GetMergedRegion(0).FormatAsString());
        }

        internal static frmEditScore OpenEditor(string code)
        {
            // StudentCode is set before Show, which loads the form for that student; DoEvents runs
            // the queued messages before labels are read.
            frmEditScore frm = new frmEditScore { StudentCode = code };
            frm.Show();
            Application.DoEvents();
            return frm;
        }

        /// <summary>
        /// Setting Text does not fire Leave, so the private InputLeave handler is called directly
        /// to recompute the item's score and the total, as leaving the box would.
        /// </summary>
        private static void Type(frmEditScore frm, string box, string text)
        {
            TextBox txt = Ui.Find<TextBox>(frm, box);
            txt.Text = text;
            Ui.Call(frm, "InputLeave", txt, EventArgs.Empty);
        }

        [Fact]
        public void EditorShowsCalculatorsScoresAndRefusesBadInput()
        {
            frmEditScore frm = OpenEditor("S1");
            Assert.Equal("张三", Ui.Find<Label>(frm, "labName").Text);
            Assert.Equal("175.0", Ui.Find<TextBox>(frm, "txtHeight").Text);
            Assert.Equal("2.40", Ui.Find<TextBox>(frm, "txtJump").Text);
            // The seeded jump reads 2.40 and scores 76, and items over the top score show their
            // bonus after a plus sign.
            Assert.Equal("76", Ui.Find<Label>(frm, "labSJ").Text);
            Assert.Equal("1000米跑:", Ui.Find<Label>(frm, "labM8001K").Text);
            Assert.Equal("100+1", Ui.Find<Label>(frm, "labSM8").Text);
            Assert.Equal("100+2", Ui.Find<Label>(frm, "labSO").Text);
            // Lung 4800 lifts its score from 80 to 90 and the total from 90.8 to 92.3, so those
            // ten points add 1.5 to the total.
            Type(frm, "txtLung", "4800");
            Assert.Equal("90", Ui.Find<Label>(frm, "labSL").Text);
            Assert.Equal("92.3", Ui.Find<Label>(frm, "labTotalScore").Text);
            // A 3.40 time scores 80 without bonus, which cuts the total by 5.0 to 87.3 and changes
            // the grade label.
            Type(frm, "txtM8001K", "3.40");
            Assert.Equal("80", Ui.Find<Label>(frm, "labSM8").Text);
            Assert.Equal("87.3", Ui.Find<Label>(frm, "labTotalScore").Text);
            Assert.Equal("良好", Ui.Find<Label>(frm, "labGrade").Text);
            ErrorProvider err = (ErrorProvider)typeof(frmEditScore).GetField("errProvider", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(frm);
            // An empty height turns the total into "-"; OK then marks the box through errProvider
            // instead of closing.
            Type(frm, "txtHeight", "");
            Assert.Equal("-", Ui.Find<Label>(frm, "labTotalScore").Text);
            Ui.Find<Button>(frm, "btnOK").PerformClick();
            Assert.Equal("请输入测试结果", err.GetError(Ui.Find<TextBox>(frm, "txtHeight")));
            Type(frm, "txtHeight", "300");
            Ui.Find<Button>(frm, "btnOK").PerformClick();
            Assert.Equal("输入的内容不在有效取值范围内", err.GetError(Ui.Find<TextBox>(frm, "txtHeight")));
            Type(frm, "txtHeight", "175");
            // This text is set without Type, yet OK still rejects 5, so validation reads the box
            // texts at click time.
            Ui.Find<TextBox>(frm, "txtLeftEyeQ").Text = "5";
            Ui.Find<Button>(frm, "btnOK").PerformClick();
            Assert.Equal("输入的内容不在有效取值范围内", err.GetError(Ui.Find<TextBox>(frm, "txtLeftEyeQ")));
            Assert.Equal(DialogResult.None, frm.DialogResult);
            frm.Close();
            // The refused OK left DialogResult at None, and closing saved nothing: S1's row still
            // holds 4500 and ModifyCount 0.
            Assert.Equal("4500:0", TestDb.Scalar("select Lung||':'||ModifyCount from TestScore where StudentID=1"));
        }

        [Fact]
        public void EditorInsertsNewScoresAndUpdatesExistingOnes()
        {
            frmEditScore frm = OpenEditor("S3");
            // Fills all fourteen boxes for S3, who has no score row, so OK inserts one.
            string[] values = { "170", "60", "4000", "7.5", "2.30", "10.5", "3.45", "12", "5.0", "4.9", "0", "0", "0", "-1" };
            string[] boxes = { "txtHeight", "txtWeight", "txtLung", "txtM50", "txtJump", "txtQianQu", "txtM8001K", "txtOneMinute", "txtLeftEye", "txtRightEye", "txtLeftEyeQ", "txtRightEyeQ", "txtLeftEyeC", "txtRightEyeC" };
            for (int i = 0; i < boxes.Length; i++)
                Ui.Find<TextBox>(frm, boxes[i]).Text = values[i];
            Ui.Find<Button>(frm, "btnOK").PerformClick();
            Assert.Equal(DialogResult.OK, frm.DialogResult);
            frm.Close();
            // The new row starts at ModifyCount 0 and stores 2.30 as 2.3 and the -1 as given.
            // Editing S1 afterwards updates its one row in place and raises ModifyCount to 1.
            Assert.Equal("170:4000:2.3:3.45:-1:0", TestDb.Scalar("select Height||':'||Lung||':'||Jump||':'||M8001K||':'||RightEyeC||':'||ModifyCount from TestScore where StudentID=3"));
            frm = OpenEditor("S1");
            Ui.Find<TextBox>(frm, "txtLung").Text = "4800";
            Ui.Find<Button>(frm, "btnOK").PerformClick();
            frm.Close();
            Assert.Equal("4800:1", TestDb.Scalar("select Lung||':'||ModifyCount from TestScore where StudentID=1"));
            Assert.Equal(1L, TestDb.Scalar("select count(*) from TestScore where StudentID=1"));
        }
    }
}
