/*
 * Exercises the database layer and the main window against a small seeded SQLite database: the
 * score calculator, the grade, academy and class tree, score loading by tree node, per-grade
 * column widths, cascading removals, the yearly upgrade, clearing and initializing, lookup combos
 * and reading rows into models. xUnit builds a new instance for each fact, and the constructor
 * resets and seeds the database, so every fact starts from the same rows. In those rows S1 and S2
 * share a class and have scores, while S3 sits in another class with none. The counts and code
 * lists asserted below follow from that layout.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using dalrara.galralor.client;
using dalrara.galralor.client.Classes;
using Wish.IO;
using Xunit;

namespace galralor.Tests
{
    public class DatabaseTests
    {
        public DatabaseTests()
        {
            TestDb.Reset();
            TestDb.Seed();
        }

        [Fact]
        public void CalculatorScoresWithTheShippedStandard()
        {
            Calculator calc = new Calculator();
            // band (lung), timed (50 m) and exact count (pull-ups), for a man of 41 and a woman of 43
            Assert.Equal(80, calc.Calc(4500, StandardItem.Lung, 41, 1));
            Assert.Equal(80, calc.Calc(8.0f, StandardItem.M50, 43, 0));
            Assert.Equal(80, calc.Calc(15, StandardItem.BodyUp, 41, 1));
            Assert.Equal(95, calc.Calc(55, StandardItem.BodyUp, 43, 0));
            // The 4500 that scores 80 at grade 41 yields 0 at grade 40, so the result depends on
            // the grade as well as the value, and this grade gives zero rather than an exception.
            Assert.Equal(0, calc.Calc(4500, StandardItem.Lung, 40, 1));
            // CalcWithAddition reports bonus points through the ref argument; 3.10 in M1000
            // reaches the full 100 and sets addition to 1.
            byte addition = 0;
            Assert.Equal(100, calc.CalcWithAddition(3.10f, StandardItem.M1000, 41, 1, ref addition));
            Assert.Equal(1, addition);
            // Sixty BodyUp also gives 100 with addition 1, where 55 gave 95 through Calc.
            Assert.Equal(100, calc.CalcWithAddition(60, StandardItem.BodyUp, 43, 0, ref addition));
            Assert.Equal(1, addition);
            // With 175 and sex 1 fixed, raising the second argument from 65 to 80 lowers the score
            // from 100 to 80.
            Assert.Equal(100, calc.CalcBMI(175, 65, 1));
            Assert.Equal(80, calc.CalcBMI(175, 80, 1));
        }

        [Fact]
        public void SchoolTotalScoreIsTheEditFormsTotal()
        {
            // The edit form's labels for S1 are compared with View_SchoolTotal, so the view and
            // frmEditScore must arrive at the same total and grade, here 90.8.
            frmEditScore frm = ExportEditTests.OpenEditor("S1");
            string total = Ui.Find<Label>(frm, "labTotalScore").Text;
            string grade = Ui.Find<Label>(frm, "labGrade").Text;
            frm.Close();
            Assert.Equal("90.8", total);
            Assert.Equal(90.8, Convert.ToDouble(TestDb.Scalar("select Score from View_SchoolTotal where Code='S1'")), 3);
            Assert.Equal(grade, TestDb.Scalar("select ScoreGrade from View_SchoolTotal where Code='S1'"));
            // S3 has no scores, so its Score comes back as DBNull.Value rather than a number.
            Assert.Equal(DBNull.Value, TestDb.Scalar("select Score from View_SchoolTotal where Code='S3'"));
        }
    
        [Fact]
        public void LoadSchoolClassBuildsTheTree()
        {
            // LoadSchoolClass fills the tree four levels deep: one root tagged "*", then grade,
            // academy and class nodes, each tagged with a level letter followed by its key.
            TreeView tv = new TreeView();
            SysGlobal.gDB.LoadSchoolClass(tv);
            TreeNode root = tv.Nodes.Cast<TreeNode>().Single();
            Assert.Equal("*", root.Tag);
            // Every grade from 41 to 44 gets a node even when it holds no classes, as the empty
            // third node shows.
            Assert.Equal(new[] { "G41", "G42", "G43", "G44" }, root.Nodes.Cast<TreeNode>().Select(n => (string)n.Tag));
            Assert.Equal(new[] { "A01", "A02" }, root.Nodes[0].Nodes.Cast<TreeNode>().Select(n => (string)n.Tag));
            // A01 appears under both G41 and G42, each time holding only that grade's classes;
            // 0102 sits under G42, and its text puts the code in brackets before the name.
            Assert.Equal(new[] { "A01" }, root.Nodes[1].Nodes.Cast<TreeNode>().Select(n => (string)n.Tag));
            Assert.Empty(root.Nodes[2].Nodes);
            Assert.Equal("C3", root.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Single().Tag);
            Assert.Equal("[0102]计算机2班", root.Nodes[1].Nodes[0].Nodes[0].Text);
        }

        [Fact]
        public void LoadTestScoreFiltersByNode()
        {
            // Joins the Code column of the returned rows in row order, so each filter's result is
            // checked as one string.
            Func<DataTable, string> codes = t => string.Join(",", t.Rows.Cast<DataRow>().Select(r => r["Code"]));
            Assert.Equal("S1,S2", codes(SysGlobal.gDB.LoadTestScore("C3")));
            // The third argument narrows an academy to one grade: A01 at grade 42 returns no rows,
            // though A01's class C3 at grade 41 holds S1 and S2.
            Assert.Equal("S3", codes(SysGlobal.gDB.LoadTestScore("A02", "", 41)));
            Assert.Equal("", codes(SysGlobal.gDB.LoadTestScore("A01", "", 42)));
            Assert.Equal("S1,S2,S3", codes(SysGlobal.gDB.LoadTestScore("G41", "gradeval=41", 41)));
            // The root tag "*" returns every student, S3 included, even though S3 has no scores.
            Assert.Equal("S1,S2,S3", codes(SysGlobal.gDB.LoadTestScore("*")));
        }

        [Fact]
        public void ColumnWidthsAreStoredPerGradeLevel()
        {
            string fields = "";
            // Returns one entry per grid column for the given grade level and writes the bracketed
            // field list into fields; level 0 gives 16 columns, starting with Code and RealName.
            ColumnSetInfo[] infos = SysGlobal.gDB.GetColumnSetInfo(0, ref fields);
            Assert.Equal(16, infos.Length);
            Assert.StartsWith("[Code],[RealName],", fields);
            Assert.True(infos[0].Frozen);
            Assert.False(infos[2].Frozen);
            // A width stored under level 0 changes only that level: grade 41 keeps its own 110 for
            // the same Code column.
            SysGlobal.gDB.StoreColumnWidth(0, new[] { new ColumnSetInfo { FieldName = "Code", ColumnWidth = 150 } });
            Assert.Equal(150, SysGlobal.gDB.GetColumnSetInfo(0, ref fields)[0].ColumnWidth);
            Assert.Equal(110, SysGlobal.gDB.GetColumnSetInfo(41, ref fields)[0].ColumnWidth);
        }

        [Fact]
        public void RemovesTakeStudentsAndScoresWithThem()
        {
            // The remove checks return a message counting what a removal would take with it, and
            // an empty string when nothing depends on the item, as for class 4.
            Assert.Contains("2个班级", SysGlobal.gDB.AcademyRemoveCheck("01"));
            Assert.Contains("1个学生", SysGlobal.gDB.ClassRemoveCheck("5"));
            Assert.Equal("", SysGlobal.gDB.ClassRemoveCheck("4"));
            Assert.True(SysGlobal.gDB.StudentHasScore("S2"));
            SysGlobal.gDB.DelStudentScore("S2");
            Assert.False(SysGlobal.gDB.StudentHasScore("S2"));
            // Removing S1 removes its scores as well; with S2's scores already deleted, TestScore
            // ends empty.
            SysGlobal.gDB.RemoveStudent("S1");
            Assert.Equal(0L, TestDb.Scalar("select count(*) from TestScore"));
            // Removing class 5 takes S3, its one student, after which the check for academy 02
            // finds nothing.
            SysGlobal.gDB.RemoveClass("5");
            Assert.Equal(0L, TestDb.Scalar("select count(*) from Student where Code='S3'"));
            Assert.Equal("", SysGlobal.gDB.AcademyRemoveCheck("02"));
            // Removing academy 01 takes its classes and their students, leaving only the 02 row in
            // SchoolClass and no students.
            SysGlobal.gDB.RemoveAcademy("01");
            Assert.Equal("02", TestDb.Scalar("select group_concat(Code) from SchoolClass"));
            Assert.Equal(0L, TestDb.Scalar("select count(*) from Student"));
        }

        [Fact]
        public void YearUpgradeRemovesGraduatedClasses()
        {
            // S4 goes into class 4 at grade 42. After the upgrade, the grade-42 class 0102 and S4
            // are gone, while the grade-41 class and its students move up to 42.
            TestDb.Exec("Insert Into Student(Code,RealName,Sex,ClassID,Grade) Values('S4','赵六','女',4,42)");
            SysGlobal.gDB.YearUpgrade();
            Assert.Equal("01,02,0101,0201", TestDb.Scalar("select group_concat(Code) from SchoolClass"));
            Assert.Equal((byte)42, TestDb.Scalar("select Grade from SchoolClass where Code='0101'"));
            Assert.Equal("S1:42,S2:42,S3:42", TestDb.Scalar("select group_concat(Code||':'||Grade) from Student"));
        }

        [Fact]
        public void ClearsAndInitializeEmptyTheirTables()
        {
            Func<string> counts = () => string.Join(",", new[] { "SchoolClass", "Student", "TestScore" }.Select(t => TestDb.Scalar("select count(*) from " + t)));
            // Each clear empties only its own table by these counts. ClearClass still leaves two
            // SchoolClass rows, and DataInitialize then empties all three tables and sets the
            // initialized flag again.
            Assert.True(SysGlobal.gDB.ClearScore());
            Assert.Equal("5,3,0", counts());
            Assert.True(SysGlobal.gDB.ClearStudent());
            Assert.Equal("5,0,0", counts());
            Assert.True(SysGlobal.gDB.ClearClass());
            Assert.Equal("2,0,0", counts());
            Assert.False(SysGlobal.gDB.DataInitialized);
            Assert.True(SysGlobal.gDB.DataInitialize());
            Assert.Equal("0,0,0", counts());
            Assert.True(SysGlobal.gDB.DataInitialized);
        }

        [Fact]
        public void HometownAndCombosComeFromTheData()
        {
            // Maps a six-digit area code to a city name; an unknown code gives an empty string.
            Assert.Equal("北京市", SysGlobal.gDB.GetHometown("110100"));
            Assert.Equal("深圳市", SysGlobal.gDB.GetHometown("440305"));
            Assert.Equal("", SysGlobal.gDB.GetHometown("990101"));
            // One box is reused, and each Fill call replaces the items, as the exact class and
            // nation counts show.
            ComboBox box = new ComboBox();
            SysGlobal.gDB.FillComboAcademy(box);
            Assert.Equal("计算机学院,外语学院", string.Join(",", box.Items.Cast<object>()));
            SysGlobal.gDB.FillComboClass(box, "01");
            Assert.Equal("0101,0102", string.Join(",", box.Items.Cast<Academy>().Select(a => a.Code)));
            SysGlobal.gDB.FillComboNation(box);
            // Nation items are Academy objects too, with the code in Code and the name as their
            // text.
            Assert.Equal(58, box.Items.Count);
            Assert.Equal("1:汉族", ((Academy)box.Items[0]).Code + ":" + box.Items[0]);
        }

        [Fact]
        public void MainWindowShowsTheTreeAndTheSelectedClass()
        {
            // DoEvents processes the messages queued by Show before the controls are read; at
            // start the grid lists all three seeded students.
            frmMain frm = new frmMain();
            frm.Show();
            Application.DoEvents();
            TreeView tv = Ui.Find<TreeView>(frm, "tvClass");
            DataGridView grid = Ui.Find<DataGridView>(frm, "dgvScore");
            Assert.Contains("测试大学", frm.Text);
            Assert.Equal(3, grid.Rows.Count);
            Assert.Equal("学号", grid.Columns[0].HeaderText);
            // The path runs root, G41, its second academy A02, then that academy's first class;
            // selecting it reloads the grid with the class's only student.
            tv.SelectedNode = tv.Nodes[0].Nodes[0].Nodes[1].Nodes[0];
            Application.DoEvents();
            Assert.Equal("S3", grid.Rows.Cast<DataGridViewRow>().Single().Cells["Code"].Value);
            // A width changed while a grade-41 class is shown is stored under grade 41, as read
            // back after the form closes.
            grid.Columns[0].Width = 140;
            frm.Close();
            string fields = "";
            Assert.Equal(140, SysGlobal.gDB.GetColumnSetInfo(41, ref fields)[0].ColumnWidth);
        }

        [Fact]
        public void MainWindowMenusAskFirstThenChangeAndReload()
        {
            frmMain frm = new frmMain();
            frm.Show();
            Application.DoEvents();
            TreeView tv = Ui.Find<TreeView>(frm, "tvClass");
            // The menu items are private fields of frmMain, fetched by name through reflection so
            // PerformClick can drive them.
            Func<string, ToolStripMenuItem> menu = name => (ToolStripMenuItem)typeof(frmMain).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(frm);
            tv.SelectedNode = tv.Nodes[0].Nodes[0].Nodes[1].Nodes[0];
            // Ui.Run answers the message boxes with the given button and returns their texts;
            // answering No leaves all three students.
            Assert.Equal(new[] { "当前班级下面包含1个学生信息，删除班级将删除这些学生信息以及学生的成绩信息，是否继续删除？" }, Ui.Run("No", () => menu("mnuDeleteNode").PerformClick()));
            Assert.Equal(3L, TestDb.Scalar("select count(*) from Student"));
            Ui.Run("Yes", () => menu("mnuDeleteNode").PerformClick());
            Assert.Equal(2L, TestDb.Scalar("select count(*) from Student"));
            Assert.Equal("A01", tv.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Single().Tag);
            // After the upgrade, the academy under the second grade node has a four-character
            // prefix before its name, which Substring(4) strips.
            Ui.Run("Yes", () => menu("mnuYearUpgrade").PerformClick());
            Assert.Equal("计算机学院", tv.Nodes[0].Nodes[1].Nodes.Cast<TreeNode>().Single().Text.Substring(4));
            Assert.Contains("再次初始化", Ui.Run("No", () => { TestDb.Exec("Update SysSettings Set SettingValue='1' Where SettingKey='Initialized'"); menu("mnuInitialize").PerformClick(); }).Single());
            Ui.Run("Yes", () => menu("mnuClearScore").PerformClick());
            Assert.Equal(0L, TestDb.Scalar("select count(*) from TestScore"));
            frm.Close();
        }

        [Fact]
        public void Reader2ModelGivesObjectArrayOrNull()
        {
            // Maps a query through Reader2Model: one row gives a single model, several rows an
            // object[] and no rows null.
            Func<string, object> read = sql =>
            {
                using (var cmd = SysGlobal.gDB.Database.CreateTextCommand(sql))
                using (var reader = cmd.ExecuteReader())
                    return SysGlobal.gDB.Database.Reader2Model(reader, typeof(ErrorRowInfo));
            };
            ErrorRowInfo one = (ErrorRowInfo)read("select 3 as RowIndex,'学号' as ColumnName,'错' as Error");
            Assert.Equal(3, one.RowIndex);
            Assert.Equal("学号", one.ColumnName);
            Assert.Equal(2, ((object[])read("select ID as RowIndex,Code as ColumnName,ClassName as Error from SchoolClass where ParentCode='00'")).Length);
            // In SQLite "where 0" is false, so no row is read.
            Assert.Null(read("select 1 as RowIndex,'' as ColumnName,'' as Error where 0"));
            // A null ID becomes 0 for short, Jump arrives as decimal 2.4, the integer 1 becomes
            // true and OneMinute fills the nullable Count with 21.
            using (var cmd = SysGlobal.gDB.Database.CreateTextCommand("select null as ID,Jump,1 as Passed,OneMinute as Count from TestScore where StudentID=1"))
            using (var reader = cmd.ExecuteReader())
            {
                ScoreModel score = (ScoreModel)SysGlobal.gDB.Database.Reader2Model(reader, typeof(ScoreModel));
                Assert.Equal("0,2.4,True,21", string.Join(",", score.ID, score.Jump, score.Passed, score.Count));
            }
        }

        public class ScoreModel
        {
            public short ID { get; set; }
            public decimal Jump { get; set; }
            public bool Passed { get; set; }
            public int? Count { get; set; }
        }
    }
}
