/*
 * Holds one SQLiteAccess opened on the default database and runs the client's school queries
 * through it. These cover registration and initialization flags in SysSettings, the academy and
 * class tree and combo boxes from SchoolClass, grid column layouts in gridcolumns, and score
 * listings from view_testscore. Rows form a hierarchy: academy rows in SchoolClass have ParentCode
 * '00', class rows point to an academy code, Student rows to a class ID, and TestScore rows to a
 * student ID. Removals that span tables therefore delete scores first, then students, then
 * classes. Bulk clears run in a transaction and vacuum only after commit.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Data.SQLite;
using System.Windows.Forms;
using Wish.Utility;

namespace dalrara.galralor.client
{
    public class DBAccess : IDisposable
    {
        /// <summary>
        /// The single connection wrapper every method here uses. It is opened in the constructor
        /// and stays open until Dispose.
        /// </summary>
        private SQLiteAccess db;
        public DBAccess()
        {
            // Uses the parameterless SQLiteAccess constructor, so the database beside the assembly
            // opens with the shared static password. An open failure propagates out of this
            // constructor.
            db = new SQLiteAccess();
        }
        /// <summary>
        /// 数据库访问对象                 
        /// </summary>
        public SQLiteAccess Database
        {
            get
            {
                return db;
            }
        }
        /// <summary>
        /// Returns 1 with an empty key when SysSettings has no RegisteKey row or its value is NULL.
        /// Otherwise it returns 0 with the stored value in key.
        /// </summary>
        public byte CheckRegite(out string key)
        {
            using (SQLiteCommand cmd = db.CreateTextCommand())
            {
                key = "";
                cmd.CommandText = "Select SettingValue From SysSettings Where SettingKey='RegisteKey'";
                object v = cmd.ExecuteScalar();
                if (v == null || v is DBNull)
                    return 1;//请先注册应用程序
                key = v.ToString();
                return 0;//已注册
            }
        }
        /// <summary>
        /// 获取学校班级列表
        /// </summary>
        /// <param name="tv"></param>
        public void LoadSchoolClass(TreeView tv,bool showAll = false)
        {
            // Four fixed grade labels. Entry i gets grade code 41+i, so the first is tagged G41
            // and the last G44, and that code filters the classes loaded beneath each label.
            string[] grades = {"大一","大二","大三","大四"};
            // Suspends repainting while the tree is rebuilt; the finally block guarantees
            // EndUpdate even if a query throws.
            tv.BeginUpdate();
            try
            {
                tv.Nodes.Clear();
                TreeNode root = new TreeNode(SysGlobal.gSchoolName);
                // The root's "*" tag, along with the A and C prefixes set on lower nodes, are the
                // values LoadTestScore accepts as its tree filter. A G grade tag matches none of
                // its branches.
                root.Tag = "*";
                root.ImageIndex = 3;
                root.SelectedImageIndex = 3;
                tv.Nodes.Add(root);
                byte tag = 0;
                for (int i = 0; i < grades.Length; i++)
                {
                    TreeNode node = new TreeNode(grades[i]);
                    tag = (byte)(41+i);
                    node.Tag = "G" + tag;
                    node.ImageIndex = 0;
                    node.SelectedImageIndex = 0;
                    // Children are filled before the grade node is attached to the root and
                    // expanded.
                    GradeSchoolClass(node,tag,showAll);
                    root.Nodes.Add(node);
                    node.Expand();
                }
                root.Expand();
            }
            finally
            {
                tv.EndUpdate();
            }
        }

        public void Dispose()
        {
            // Closes the shared connection through SQLiteAccess.Dispose.
            db.Dispose();
        }

        /// <summary>
        /// Builds two levels under a grade node: first the academies, then, for each academy, its
        /// classes in that grade. With showAll, every academy (ParentCode '00') is listed.
        /// Otherwise only academies that parent at least one class of this grade are listed.
        /// </summary>
        private void GradeSchoolClass(TreeNode parent,byte grade,bool showAll)
        {
            List<TreeNode> nodeList = new List<TreeNode>();
            using (SQLiteCommand cmd = db.CreateTextCommand())
            {
                if (showAll)
                    cmd.CommandText = "Select ID,Code,ClassName From SchoolClass Where ParentCode='00'";
                else
                    cmd.CommandText = "Select ID,Code,ClassName From SchoolClass Where Code In (Select ParentCode From SchoolClass Where Grade=" + grade + ")";
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Academy nodes show "[Code]Name", keep the code in Name for the second
                        // query, and are tagged "A" plus the code. For example, code 01 named Math
                        // gives text "[01]Math" and tag A01.
                        TreeNode node = new TreeNode(String.Format("[{0}]{1}",reader.GetString(1),reader.GetString(2)));
                        node.Tag = "A" + reader.GetString(1);
                        node.Name = reader.GetString(1);
                        node.ImageIndex = 1;
                        node.SelectedImageIndex = 1;
                        parent.Nodes.Add(node);
                        // Nodes are collected so the class queries can run on the same command
                        // after this reader is disposed.
                        nodeList.Add(node);
                    }
                }
                foreach (TreeNode node in nodeList)
                {
                    cmd.CommandText = "Select ID,Code,ClassName From SchoolClass Where ParentCode=@ParentCode And Grade=" + grade;
                    // Parameters are cleared on each pass so only the current academy code is
                    // bound.
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@ParentCode", node.Name);
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            TreeNode sub = new TreeNode(String.Format("[{0}]{1}", reader.GetString(1), reader.GetString(2)));
                            // Class nodes are tagged "C" plus the numeric row ID, unlike
                            // academies, which use their code. LoadTestScore's C filter therefore
                            // matches on class ID.
                            sub.Tag = "C" + reader.GetInt32(0);
                            sub.Name = reader.GetString(1);
                            sub.ImageIndex = 2;
                            sub.SelectedImageIndex = 2;
                            node.Nodes.Add(sub);
                        }
                    }
                }
            }
        }

        public string AcademyRemoveCheck(string code)
        {
            using (SQLiteCommand cmd = db.CreateTextCommand())
            {
                // Counts classes whose parent is this academy. A non-zero count yields a
                // confirmation prompt containing it; an empty string means no classes depend on
                // the academy.
                cmd.CommandText = "select count(*) from SchoolClass Where ParentCode=@Code";
                cmd.Parameters.AddWithValue("@Code", code);
                // SQLite returns count(*) as a 64-bit integer, hence the cast to long.
                long v = (long)cmd.ExecuteScalar();
                if (v > 0)
                    return "当前院系下面包含" + v + "个班级信息，删除学院将删除这些班级下的所有学生以及学生的成绩信息，是否继续删除？";
                return string.Empty;
            }
        }

        public void RemoveAcademy(string code)
        {
            using (SQLiteCommand cmd = db.CreateTextCommand())
            {
                // Deletes bottom-up in three separate statements without a transaction: scores of
                // students in the academy's classes, then those students, then the classes and the
                // academy row.
                cmd.CommandText = "delete from TestScore Where StudentID in (select ID from student where ClassID in (select ID from SchoolClass Where ParentCode=@Code))";
                cmd.Parameters.AddWithValue("@Code", code);
                cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                cmd.CommandText = "delete from Student Where ID in (select ID from student where ClassID in (select ID from SchoolClass Where ParentCode=@Code))";
                cmd.Parameters.AddWithValue("@Code", code);
                cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                // Both parameters carry the same code: ParentCode matches the child classes and
                // Code matches the academy row itself.
                cmd.CommandText = "delete from SchoolClass Where ParentCode=@Code Or Code=@ACode";
                cmd.Parameters.AddWithValue("@Code", code);
                cmd.Parameters.AddWithValue("@ACode", code);
                cmd.ExecuteNonQuery();
            }
        }

        public string ClassRemoveCheck(string classId)
        {
            using (SQLiteCommand cmd = db.CreateTextCommand())
            {
                // A non-zero student count in the class yields a confirmation prompt; an empty
                // string means the class has no students.
                cmd.CommandText = "select count(*) from Student Where ClassID=@ClassID";
                cmd.Parameters.AddWithValue("@ClassID", classId);
                long v = (long)cmd.ExecuteScalar();
                if (v > 0)
                    return "当前班级下面包含" + v + "个学生信息，删除班级将删除这些学生信息以及学生的成绩信息，是否继续删除？";
                return string.Empty;
            }
        }

        public void RemoveClass(string classId)
        {
            using (SQLiteCommand cmd = db.CreateTextCommand())
            {
                // Same bottom-up order as RemoveAcademy, keyed by the class row ID instead of an
                // academy code.
                cmd.CommandText = "delete from TestScore Where StudentID in (select ID from Student Where ClassID=@ClassID)";
                cmd.Parameters.AddWithValue("@ClassID", classId);
                cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                cmd.CommandText = "delete from Student Where ClassID=@ClassID";
                cmd.Parameters.AddWithValue("@ClassID", classId);
                cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                cmd.CommandText = "delete from SchoolClass Where ID=@ClassID";
                cmd.Parameters.AddWithValue("@ClassID", classId);
                cmd.ExecuteNonQuery();
            }
        }

        public void RemoveStudent(string code)
        {
            using (SQLiteCommand cmd = db.CreateTextCommand())
            {
                // Resolves the student code to its numeric ID once, then deletes the scores before
                // the student row using that ID.
                cmd.CommandText = "select id from Student where Code=@Code";
                cmd.Parameters.AddWithValue("@Code", code);
                long id = (long)cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                cmd.CommandText = "delete from TestScore where StudentID=" + id;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "delete from Student Where ID=" + id;
                cmd.ExecuteNonQuery();
            }
        }

        public string GetHometown(string code)
        {
            using (SQLiteCommand cmd = db.CreateTextCommand())
            {
                // Tries an exact code match first.
                cmd.CommandText = "select City from IDCodeCity Where Code=@Code";
                cmd.Parameters.AddWithValue("@Code", code);
                object result = cmd.ExecuteScalar();
                if (result == null)
                {
                    cmd.Parameters.Clear();
                    // Fallback keeps the first four characters and lets the last two vary, taking
                    // the highest matching code. For 110105 the pattern is 1101__, so 110199 would
                    // win over 110101. The code must have at least four characters or Substring
                    // throws.
                    cmd.CommandText = "select City from IDCodeCity Where Code=(Select Max(Code) From IDCodeCity Where Code Like @Pattern)";
                    cmd.Parameters.AddWithValue("@Pattern", code.Substring(0,4) + "__");
                    result = cmd.ExecuteScalar();
                }
                // An empty string means neither lookup found a row.
                if (result == null)
                    return "";
                return result.ToString();
            }
        }

        public void StoreColumnWidth(byte grade, ColumnSetInfo[] infos)
        {
            // Grades below 20 share one layout stored under 16: for example, 0 maps to 16 while 41
            // stays 41. GetColumnSetInfo applies the same mapping, so saved widths are read back
            // under the same key.
            byte col_grade = grade;
            if (col_grade < 20)
                col_grade = 16;
            using (SQLiteCommand cmd = db.CreateTextCommand())
            {
                cmd.CommandText = "Update gridcolumns set columnwidth=@Width where GradeLevel=" + col_grade + " And FieldName=@Field";
                // The command and its two typed parameters are prepared once, and only their
                // values change per column.
                cmd.Parameters.Add(new SQLiteParameter("@Width", DbType.Int16));
                cmd.Parameters.Add(new SQLiteParameter("@Field", DbType.String, 64));
                // Only existing rows are updated; a field name with no gridcolumns row for this
                // grade changes nothing.
                foreach (ColumnSetInfo csi in infos)
                {
                    cmd.Parameters["@Width"].Value = csi.ColumnWidth;
                    cmd.Parameters["@Field"].Value = csi.FieldName;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public ColumnSetInfo[] GetColumnSetInfo(byte grade,ref string queryFields)
        {
            byte col_grade = grade;
            if (col_grade < 20)
                col_grade = 16;
            using (SQLiteCommand cmd = db.CreateTextCommand())
            {
                // Rows come back in ColumnIndex order, which also fixes the field order in
                // queryFields.
                cmd.CommandText = "Select FieldName,ColumnName,ColumnWidth,Frozen From gridcolumns where GradeLevel=" + col_grade + " Order By ColumnIndex";
                List<ColumnSetInfo> infoList = new List<ColumnSetInfo>();
                queryFields = "";
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        infoList.Add(new ColumnSetInfo { FieldName = reader.GetString(0), ColumnName = reader.GetString(1),
                        ColumnWidth = reader.GetInt16(2), Frozen = reader.GetByte(3) > 0});
                        // Each field name is bracketed and comma-terminated. Code and Name give
                        // "[Code],[Name]," and the trailing comma is cut below.
                        queryFields += String.Format("[{0}],", reader.GetString(0));
                    }
                    // Needs at least one row: with none, queryFields is empty and Substring(0, -1)
                    // throws.
                    queryFields = queryFields.Substring(0, queryFields.Length - 1);
                }
                return infoList.ToArray();
            }
        }

        /// <summary>
        /// Builds a query on view_testscore from an optional tree tag and an optional extra
        /// condition, then returns the result ordered by Code as a DataTable.
        /// </summary>
        public DataTable LoadTestScore(string treefilter = "", string keyfilter = "",byte grade = 0)
        {
            string sql = "select * from view_testscore where ";
            string parentCode = null;
            string classId = null;
            // An empty or "*" tree filter adds no condition. A01 adds parentcode and gradeval
            // tests with ParentCode 01 and the given grade, and C5 adds a classid test with
            // ClassID 5. Any other prefix adds nothing.
            if (!string.IsNullOrEmpty(treefilter) && !treefilter.Equals("*"))
            {
                if (treefilter.StartsWith("A"))
                {
                    sql += "parentcode=@ParentCode and gradeval=" + grade  + " and ";
                    parentCode = treefilter.Substring(1);
                }
                else if (treefilter.StartsWith("C"))
                {
                    sql += "classid=@ClassID and ";
                    classId = treefilter.Substring(1);
                }
            }
            // keyfilter is inserted as SQL text exactly as given, so it must be a complete boolean
            // condition.
            if (!string.IsNullOrEmpty(keyfilter))
                sql += keyfilter;
            // Trims a dangling " where " or " and ". With no filters the query becomes "select *
            // from view_testscore order by Code"; with only C5 the trailing " and " is dropped.
            if (sql.EndsWith(" where "))
                sql = sql.Substring(0,sql.Length-" where ".Length);
            if (sql.EndsWith(" and "))
                sql = sql.Substring(0, sql.Length - " and ".Length);
            sql += " order by Code";
            DataTable dt = null;
            using (SQLiteCommand cmd = db.CreateTextCommand())
            {
                cmd.CommandText = sql;                
                if (parentCode != null)
                    cmd.Parameters.AddWithValue("@ParentCode", parentCode);
                if (classId != null)
                    cmd.Parameters.AddWithValue("@ClassID", classId);
                using(SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                {
                    using(DataSet ds = new DataSet())
                    {
                        da.Fill(ds);
                        // The adapter's single result set is placed in Tables[0], which is the
                        // table returned.
                        dt = ds.Tables[0];
                    }
                }
            }
            return dt;
        }

        public void FillComboAcademy(ComboBox box)
        {
            using (SQLiteCommand cmd = db.CreateTextCommand())
            {
                // Academies are the SchoolClass rows with ParentCode '00'. Each becomes an Academy
                // item holding its code and name.
                cmd.CommandText = "select Code,ClassName from SchoolClass Where ParentCode='00' Order By Code";
                box.Items.Clear();
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        box.Items.Add(new Academy(reader.GetString(0), reader.GetString(1)));
                }
            }
        }

        public void FillComboNation(ComboBox box)
        {
            using (SQLiteCommand cmd = db.CreateTextCommand())
            {
                cmd.CommandText = "select Code,Nation from Nation Order By Code";
                box.Items.Clear();
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        box.Items.Add(new Academy(reader.GetInt32(0).ToString(), reader.GetString(1)));
                }
            }
        }

        public void FillComboClass(ComboBox box, string academyCode)
        {
            using (SQLiteCommand cmd = db.CreateTextCommand())
            {
                // Lists only the classes whose parent is the given academy code.
                cmd.CommandText = "select Code,ClassName from SchoolClass Where ParentCode=@ParentCode Order By Code";
                cmd.Parameters.AddWithValue("@ParentCode", academyCode);
                box.Items.Clear();
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        box.Items.Add(new Academy(reader.GetString(0), reader.GetString(1)));
                }
            }
        }

        public bool StudentHasScore(string studentCode)
        {
            using (SQLiteCommand cmd = db.CreateTextCommand())
            {
                // The subquery resolves the student code to its ID; the result is true when at
                // least one score row refers to it.
                cmd.CommandText = "select count(*) from TestScore Where StudentID=(select ID from Student Where Code=@Code)";
                cmd.Parameters.AddWithValue("@Code", studentCode);
                return (long)cmd.ExecuteScalar() > 0;
            }
        }

        public void DelStudentScore(string studentCode)
        {
            using (SQLiteCommand cmd = db.CreateTextCommand())
            {
                // Removes only the student's scores; the Student row stays.
                cmd.CommandText = "delete from TestScore Where StudentID=(select ID from Student Where Code=@Code)";
                cmd.Parameters.AddWithValue("@Code", studentCode);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs in one transaction. It moves every class up one grade, removes classes whose grade
        /// now exceeds 40 plus their SchoolLength (with their students and scores), and copies each
        /// remaining class's grade onto its students. For example, a class at 44 with SchoolLength
        /// 4 becomes 45 and is removed, while with SchoolLength 5 it stays.
        /// </summary>
        public void YearUpgrade()
        {
            using (SQLiteCommand cmd = db.CreateTextCommand())
            using (SQLiteTransaction trans = db.Connection.BeginTransaction())
            {
                cmd.Transaction = trans;
                // Academy rows (ParentCode '00') keep their grade.
                cmd.CommandText = "Update SchoolClass Set Grade=Grade+1 Where ParentCode<>'00'";
                cmd.ExecuteNonQuery();
                // Scores and students are deleted before the class rows, because both are located
                // through those classes.
                cmd.CommandText = "Delete From TestScore Where StudentID in (Select ID From Student Where ClassID in (Select ID From SchoolClass Where Grade>40+SchoolLength))";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Delete From Student Where ClassID in (Select ID From SchoolClass Where Grade>40+SchoolLength)";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Delete From SchoolClass Where Grade>40+SchoolLength";
                cmd.ExecuteNonQuery();
                // Runs after the deletions, so only students of surviving classes are updated.
                cmd.CommandText = "Update Student Set Grade=(Select Grade From SchoolClass Where Student.ClassID=SchoolClass.ID)";
                cmd.ExecuteNonQuery();
                trans.Commit();
                // The command is detached from the committed transaction, because SQLite's VACUUM
                // cannot run inside an open transaction.
                cmd.Transaction = null;
                cmd.CommandText = "vacuum";
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Parses the Initialized setting as a byte; any positive value counts as initialized. A
        /// missing row or a non-numeric value throws instead of returning false.
        /// </summary>
        public bool DataInitialized
        {
            get
            {
                using (SQLiteCommand cmd = db.CreateTextCommand())
                {
                    cmd.CommandText = "select settingvalue from syssettings where settingkey='Initialized'";
                    return byte.Parse(cmd.ExecuteScalar().ToString()) > 0;
                }
            }
        }

        /// <summary>
        /// Empties scores, students and every non-academy class in one transaction, and resets the
        /// Student and TestScore counters. On any error it rolls back and returns false without
        /// vacuuming.
        /// </summary>
        public bool ClearClass()
        {
            using (SQLiteCommand cmd = db.CreateTextCommand())
            {
                using (SQLiteTransaction trans = db.Connection.BeginTransaction())
                {
                    cmd.Transaction = trans;
                    try
                    {
                        cmd.CommandText = "Delete From TestScore";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "Delete From Student";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "Delete From SchoolClass Where ParentCode<>'00'";
                        cmd.ExecuteNonQuery();
                        // Deleting these sqlite_sequence rows makes AUTOINCREMENT IDs in those
                        // tables start again from 1.
                        cmd.CommandText = "Delete From sqlite_sequence where name in ('Student','TestScore')";
                        cmd.ExecuteNonQuery();
                        trans.Commit();
                    }
                    catch (Exception)
                    {
                        trans.Rollback();
                        return false;
                    }
                }
                // Vacuum runs only after a successful commit, once the transaction has been
                // disposed.
                cmd.Transaction = null;
                cmd.CommandText = "vacuum";
                cmd.ExecuteNonQuery();
                return true;
            }
        }

        /// <summary>
        /// Same as ClearClass, but all SchoolClass rows are kept.
        /// </summary>
        public bool ClearStudent()
        {
            using (SQLiteCommand cmd = db.CreateTextCommand())
            {
                using (SQLiteTransaction trans = db.Connection.BeginTransaction())
                {
                    cmd.Transaction = trans;
                    try
                    {
                        cmd.CommandText = "Delete From TestScore";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "Delete From Student";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "Delete From sqlite_sequence where name in ('Student','TestScore')";
                        cmd.ExecuteNonQuery();
                        trans.Commit();
                    }
                    catch (Exception)
                    {
                        trans.Rollback();
                        return false;
                    }
                }
                cmd.Transaction = null;
                cmd.CommandText = "vacuum";
                cmd.ExecuteNonQuery();
                return true;
            }
        }

        /// <summary>
        /// Clears only scores and the TestScore counter, with the same rollback and vacuum
        /// handling.
        /// </summary>
        public bool ClearScore()
        {
            using (SQLiteCommand cmd = db.CreateTextCommand())
            {
                using (SQLiteTransaction trans = db.Connection.BeginTransaction())
                {
                    cmd.Transaction = trans;
                    try
                    {
                        cmd.CommandText = "Delete From TestScore";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "Delete From sqlite_sequence where name in ('TestScore')";
                        cmd.ExecuteNonQuery();
                        trans.Commit();
                    }
                    catch (Exception)
                    {
                        trans.Rollback();
                        return false;
                    }
                }
                cmd.Transaction = null;
                cmd.CommandText = "vacuum";
                cmd.ExecuteNonQuery();
                return true;
            }
        }

        /// <summary>
        /// Removes all scores, students and SchoolClass rows, including academies, and resets all
        /// three counters. It sets Initialized to '1' in the same transaction, so DataInitialized
        /// reports true only if every step committed.
        /// </summary>
        public bool DataInitialize()
        {
            using (SQLiteCommand cmd = db.CreateTextCommand())
            {
                using (SQLiteTransaction trans = db.Connection.BeginTransaction())
                {
                    cmd.Transaction = trans;
                    try
                    {
                        cmd.CommandText = "Delete From TestScore";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "Delete From Student";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "Delete From SchoolClass";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "Delete From sqlite_sequence where name in ('SchoolClass','Student','TestScore')";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "Update SysSettings Set SettingValue='1' Where SettingKey='Initialized'";
                        cmd.ExecuteNonQuery();
                        trans.Commit();
                    }
                    catch (Exception)
                    {
                        trans.Rollback();
                        return false;
                    }
                }
                cmd.Transaction = null;
                cmd.CommandText = "vacuum";
                cmd.ExecuteNonQuery();
                return true;
            }
        }
    }
}
