/*
 * Builds workbooks with NPOI and feeds them to the class import form and to frmMain.ImportExcel
 * for students and scores. Each test checks both the messages shown and what lands in SchoolClass,
 * Student and TestScore. Every fact starts from a reset database that holds no rows until the fact
 * inserts or seeds them, and writes its workbooks into a temporary folder that Dispose removes
 * recursively. The import helpers gather the message-box texts answered through Ui.Run and append
 * any error window's HTML, so a failed import can be matched by its message text.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using dalrara.galralor.client;
using dalrara.galralor.client.IO;
using NPOI.XSSF.UserModel;
using Wish.IO;
using Xunit;

namespace galralor.Tests
{
    public class ImportTests : IDisposable
    {
        private readonly string mFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("n"));

        public ImportTests()
        {
            TestDb.Reset();
            Directory.CreateDirectory(mFolder);
        }

        public void Dispose()
        {
            Directory.Delete(mFolder, true);
        }

        /// <summary>
        /// Writes a workbook whose first sheet holds the rows; strings become text cells, numbers
        /// numeric cells and null no cell or row.
        /// </summary>
        private string Workbook(params object[][] rows)
        {
            // Row r of the array becomes sheet row r and element c column c, so a null row or cell
            // leaves a gap that shifts the data down or right rather than closing up.
            XSSFWorkbook book = new XSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet = book.CreateSheet("Sheet1");
            for (int r = 0; r < rows.Length; r++)
            {
                if (rows[r] == null)
                    continue;
                NPOI.SS.UserModel.IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    if (rows[r][c] is string)
                        row.CreateCell(c).SetCellValue((string)rows[r][c]);
                    else if (rows[r][c] != null)
                        row.CreateCell(c).SetCellValue(Convert.ToDouble(rows[r][c]));
                }
            }
            string file = Path.Combine(mFolder, Guid.NewGuid().ToString("n") + ".xlsx");
            using (FileStream fs = new FileStream(file, FileMode.Create))
                book.Write(fs);
            return file;
        }

        /// <summary>
        /// Header texts by which the class importer finds its columns; the sheet may hold them in
        /// any order.
        /// </summary>
        private static readonly object[] ClassHeader = { "班级代码", "班级名称", "学院代码", "学院名称", "年级", "学制" };

        /// <summary>
        /// Imports through frmImportClass's button; returns the message boxes' texts and the error
        /// window's content, if one opened.
        /// </summary>
        private string ImportClasses(string file)
        {
            using (frmImportClass frm = new frmImportClass())
            {
                frm.Show();
                Ui.Find<TextBox>(frm, "txtFile").Text = file;
                string texts = string.Join("|", Ui.Run("OK", () => Ui.Find<Button>(frm, "btnImport").PerformClick()));
                TestDb.RestoreConfiguration();
                return texts + ErrorWindowText();
            }
        }

        private static string ErrorWindowText()
        {
            // The window is found among the open forms and closed after its private mErrorContent
            // is read, so a later call never returns an earlier import's errors.
            frmHtmlError err = Application.OpenForms.OfType<frmHtmlError>().FirstOrDefault();
            if (err == null)
                return "";
            string html = (string)typeof(frmHtmlError).GetField("mErrorContent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(err);
            err.Close();
            return html;
        }

        private static string Classes()
        {
            // Lists SchoolClass as Code:ParentCode:Grade:SchoolLength separated by spaces;
            // academies show parent 00 with grade and length 0.
            return (string)TestDb.Scalar("select group_concat(Code||':'||ParentCode||':'||Grade||':'||SchoolLength,' ') from SchoolClass");
        }

        [Fact]
        public void ClassSheetLandsWithItsAcademies()
        {
            string file = Workbook(ClassHeader,
                new object[] { "0101", "计算机1班", "01", "计算机学院", 41, 4 },
                new object[] { "0102", "计算机2班", "01", "计算机学院", 42, 4 },
                new object[] { "0201", "英语1班", "02", "外语学院", 41, 4 });
            Assert.Equal("恭喜，数据已成功导入!", ImportClasses(file));
            // The academy columns yield one row for each distinct code, 01 and 02, even though 01
            // appears twice in the sheet.
            Assert.Equal("01:00:0:0 02:00:0:0 0101:01:41:4 0102:01:42:4 0201:02:41:4", Classes());
            // Columns are found by name, in another order or starting further right and down.
            Assert.Equal("恭喜，数据已成功导入!", ImportClasses(Workbook(new object[] { "年级", "学制", "班级代码", "班级名称", "学院代码", "学院名称" },
                new object[] { 43, 4, "0301", "数学1班", "03", "数学学院" })));
            // A leading null row and null cell put the header at B2.
            Assert.Equal("恭喜，数据已成功导入!", ImportClasses(Workbook(null, new object[] { null }.Concat(ClassHeader).ToArray(),
                new object[] { null, "0302", "数学2班", "03", "数学学院", 44, 4 })));
            // No second 03 row comes between 0301 and 0302, so the academy made by the first of
            // these imports is reused.
            Assert.EndsWith("0301:03:43:4 0302:03:44:4", Classes());
        }

        [Fact]
        public void FaultyClassSheetsLeaveSchoolClassAsItWas()
        {
            // Seeds a class for the duplicate-code sheet to clash with and a baseline that the
            // final check shows unchanged after every failure.
            TestDb.Exec("Insert Into SchoolClass(Code,ClassName,ParentCode,Grade,SchoolLength) Values('01','计算机学院','00',0,0),('0101','计算机1班','01',41,4)");
            // A blank required cell, an unknown extra column (shown HTML-escaped), an empty
            // workbook, an existing code and grade 44 with school length 3 each fail with their
            // own message.
            Assert.Contains("此列填写内容无法读取", ImportClasses(Workbook(ClassHeader, new object[] { "0102", null, "01", "计算机学院", 41, 4 })));
            Assert.Contains("当前Excel中的列【备注&lt;选填&gt;】无效", ImportClasses(Workbook(ClassHeader.Concat(new object[] { "备注<选填>" }).ToArray(), new object[] { "0102", "计算机2班", "01", "计算机学院", 41, 4, "x" })));
            Assert.Contains("上传的Excel中没有任何可供导入的数据", ImportClasses(Workbook()));
            Assert.Contains("班级代码在数据库中已存在", ImportClasses(Workbook(ClassHeader, new object[] { "0101", "计算机1班", "01", "计算机学院", 41, 4 })));
            Assert.Contains("学制与入学年级规则不相符", ImportClasses(Workbook(ClassHeader, new object[] { "0103", "计算机3班", "01", "计算机学院", 44, 3 })));
            Assert.Equal("01:00:0:0 0101:01:41:4", Classes());
            // No work table named like _tmp_class is left in sqlite_master after the failed
            // imports.
            Assert.Equal(0L, TestDb.Scalar("select count(*) from sqlite_master where name like '_tmp_class%'"));
        }

        [Fact]
        public void ImportButtonRefusesAMissingFile()
        {
            Assert.Equal("请选择需要导入的Excel文件.", ImportClasses(Path.Combine(mFolder, "none.xlsx")));
        }

        private static readonly object[] StudentHeader = { "学号", "姓名", "班级代码", "民族", "身份证号" };

        /// <summary>
        /// Calls frmMain.ImportExcel without showing the form, passing the check procedure name and
        /// the import key.
        /// </summary>
        private string ImportThroughMainWindow(string file, string procedure, string key)
        {
            using (frmMain frm = new frmMain())
            {
                string texts = string.Join("|", Ui.Run("OK", () => frm.ImportExcel(file, procedure, key)));
                TestDb.RestoreConfiguration();
                return texts + ErrorWindowText();
            }
        }

        private void SeedClasses()
        {
            // Inserted in this order into an empty table, the academy and the two classes take IDs
            // 1, 2 and 3; 0102 is at grade 43.
            TestDb.Exec("Insert Into SchoolClass(Code,ClassName,ParentCode,Grade,SchoolLength) Values('01','计算机学院','00',0,0),('0101','计算机1班','01',41,4),('0102','计算机2班','01',43,4)");
        }

        [Fact]
        public void StudentSheetLandsWithDerivedFields()
        {
            SeedClasses();
            string file = Workbook(StudentHeader,
                new object[] { "2023001", "张三", "0101", 1, "440305200301011237" },
                new object[] { "2023002", "李四", "0102", 3, "11010119990215004x" });
            // The seventeenth digit gives the sex, odd 3 for 男 and even 4 for 女, and digits 7 to
            // 14 give the birthday. The nation code gives the name, the class gives ClassID and
            // Grade, and the first six digits give StudentSource and Hometown. A lowercase x check
            // character is accepted.
            Assert.Equal("恭喜，数据已成功导入!", ImportThroughMainWindow(file, "CheckStudent", "ImportStudent"));
            Assert.Equal("2023001,男,2003-01-01,汉族,2,41,440305,深圳市 2023002,女,1999-02-15,回族,3,43,110101,北京市",
                TestDb.Scalar("select group_concat(Code||','||Sex||','||Birthday||','||Nation||','||ClassID||','||Grade||','||StudentSource||','||Hometown,' ') from Student"));
        }

        [Fact]
        public void FaultyStudentSheetsFailWithTheirReason()
        {
            SeedClasses();
            // This ID number differs from the accepted one only in its final check digit; neither
            // it nor the unknown class code 0909 writes a student.
            Assert.Contains("身份证号录入有误", ImportThroughMainWindow(Workbook(StudentHeader, new object[] { "2023001", "张三", "0101", 1, "440305200301011230" }), "CheckStudent", "ImportStudent"));
            Assert.Contains("班级代码不存在", ImportThroughMainWindow(Workbook(StudentHeader, new object[] { "2023001", "张三", "0909", 1, "440305200301011237" }), "CheckStudent", "ImportStudent"));
            Assert.Equal(0L, TestDb.Scalar("select count(*) from Student"));
        }

        private static readonly object[] ScoreHeader = { "学号", "姓名", "身高", "体重", "肺活量", "坐位体前屈", "50米跑", "800米跑/1000米跑",
            "一分钟仰卧起坐/引体向上", "立定跳远", "左眼裸眼视力", "右眼裸眼视力", "左眼屈光不正", "右眼屈光不正", "左眼串镜", "右眼串镜" };

        [Fact]
        public void ScoreSheetLandsAndOutOfRangeValuesFail()
        {
            TestDb.Seed();
            // Height 300, jump 240 and an unknown code are all reported, the code HTML-escaped,
            // and no score is written for S3, while 2.30 passes as a jump later.
            string errors = ImportThroughMainWindow(Workbook(ScoreHeader,
                new object[] { "S3", "王五", 300, 70, 4000, 10.5, 7.5, 3.45, 12, 240, 5.0, 4.9, 0, 0, 0, 0 },
                new object[] { "S<4>", "赵六" }), "CheckScore", "ImportScore");
            Assert.Contains("身高不在有效的取值区间", errors);
            Assert.Contains("学号(S&lt;4&gt;)不存在", errors);
            Assert.Contains("立定跳远不在有效的取值区间", errors);
            Assert.Equal(0L, TestDb.Scalar("select count(*) from TestScore where StudentID=3"));
            // S1 already has a seeded score and S3 appears twice; StudentID 2, S2's seeded row, is
            // kept out of the check.
            string file = Workbook(ScoreHeader,
                new object[] { "S1", "张三", 176.5, 66, 4600, 16.2, 7.1, 3.40, 15, 2.45, 5.1, 5.0, 0, 1, 0, -1 },
                new object[] { "S3", "王五", 170, 70, 4000, -2.5, 7.5, 3.45, 12, 2.30, 5.0, 4.9, 0, 0, 0, 0 },
                new object[] { "S3", "王五", 170, 70, 4000, -2.5, 7.5, 3.45, 12, 2.30, 5.0, 4.9, 0, 0, 0, 0 });
            // S1's row is updated to ModifyCount 1, and the two S3 rows end as one record, also at
            // ModifyCount 1; the negative -2.5 is accepted.
            Assert.Equal("恭喜，数据已成功导入!", ImportThroughMainWindow(file, "CheckScore", "ImportScore"));
            Assert.Equal("1:176.5:4600:2.45:3.4:15:-1:1 3:170:4000:2.3:3.45:12:0:1",
                TestDb.Scalar("select group_concat(StudentID||':'||Height||':'||Lung||':'||Jump||':'||M8001K||':'||OneMinute||':'||RightEyeC||':'||ModifyCount,' ') from TestScore where StudentID<>2"));
        }
    
        [Fact]
        public void ErrorWindowAddsTheDefaultStyleOnlyWhenTheContentHasNone()
        {
            // ErrorWindowText finds the window through Application.OpenForms, so each form is
            // shown before reading; content without a style gets one put in front of it.
            using (frmHtmlError frm = new frmHtmlError())
            {
                frm.SetErrorInfo("<p>出错</p>");
                frm.Show();
                Application.DoEvents();
                string html = ErrorWindowText();
                Assert.StartsWith("<style type='text/css'>", html);
                Assert.EndsWith("<p>出错</p>", html);
            }
            using (frmHtmlError frm = new frmHtmlError())
            {
                // Content that already carries its own style comes back exactly as given.
                frm.SetErrorInfo("<style>p{}</style><p>出错</p>");
                frm.Show();
                Assert.Equal("<style>p{}</style><p>出错</p>", ErrorWindowText());
            }
        }
    }
}
