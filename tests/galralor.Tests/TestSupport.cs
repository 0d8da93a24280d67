using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using dalrara.galralor.client;
using Wish.Utility;

namespace galralor.Tests
{
    /// <summary>
    /// A fresh galralor.db beside Wish.dll, made from the shipped galralor.sql as the start makes it.
    /// </summary>
    static class TestDb
    {
        public static readonly string Folder = Path.GetDirectoryName(typeof(SQLiteAccess).Assembly.Location);

        public static void Reset()
        {
            RestoreConfiguration();
            if (SysGlobal.gDB != null)
                SysGlobal.gDB.Dispose();
            File.Delete(Path.Combine(Folder, "galralor.db"));
            Program.CreateDatabase();
            SysGlobal.gDB = new DBAccess();
            SysGlobal.gCalculator = null;
            SysGlobal.gSchoolName = "测试大学";
            SysGlobal.gSerialKey = "";
        }

        private static readonly FieldInfo ConfigSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
        private static readonly object ClientConfigSystem = ConfigSystem.GetValue(null);

        /// <summary>
        /// Mono's System.Web, once an error table is rendered, puts its own configuration system in
        /// place, which in the test host's domain finds none of the program's sections (the program
        /// itself still reads them): the test host's own is put back.
        /// </summary>
        public static void RestoreConfiguration()
        {
            ConfigSystem.SetValue(null, ClientConfigSystem);
        }

        public static int Exec(string sql)
        {
            return SysGlobal.gDB.Database.ExecuteSql(sql);
        }

        public static object Scalar(string sql)
        {
            return SysGlobal.gDB.Database.ExecuteScalar(sql);
        }

        /// <summary>
        /// Academies 01 and 02; classes 0101 (41, ID 3), 0102 (42, ID 4), 0201 (41, ID 5); students
        /// S1 (man, 0101), S2 (woman, 0101), S3 (man, 0201); S1 and S2 have scores.
        /// </summary>
        public static void Seed()
        {
            Exec("Insert Into SchoolClass(Code,ClassName,ParentCode,Grade,SchoolLength) Values('01','计算机学院','00',0,0),('02','外语学院','00',0,0)," +
                "('0101','计算机1班','01',41,4),('0102','计算机2班','01',42,2),('0201','英语1班','02',41,4)");
            Exec("Insert Into Student(Code,RealName,Sex,IDCode,Birthday,Nation,Hometown,ClassID,StudentSource,Grade) Values" +
                "('S1','张三','男','11010519491231002X','2003-05-01','汉族','北京市',3,'110105',41)," +
                "('S2','李四','女','11010519491231002X','2004-02-03','回族','北京市',3,'110105',41)," +
                "('S3','王五','男','11010519491231002X','2003-07-08','汉族','北京市',5,'110105',41)");
            Exec("Insert Into TestScore(StudentID,Height,Weight,Lung,M50,Jump,QianQu,M8001K,OneMinute,LeftEye,RightEye,LeftEyeQ,RightEyeQ,LeftEyeC,RightEyeC) Values" +
                "(1,175.0,65.0,4500,7.2,2.40,15.0,3.10,21,5.0,4.8,0,1,0,0),(2,162.0,50.0,3000,8.8,1.80,18.0,3.50,40,4.9,4.9,0,0,0,0)");
        }
    }

    /// <summary>
    /// Answers message boxes (under Mono a Form in Application.OpenForms) from a WinForms timer.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Runs the action; each message box it shows is answered with the button whose text holds
        /// answer, and each other form that opens is handed to onForm. Returns the boxes' texts.
        /// </summary>
        public static List<string> Run(string answer, Action action, Action<Form> onForm = null)
        {
            List<string> texts = new List<string>();
            HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        if (!seen.Add(f))
                            continue;
                        texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        f.Controls.OfType<Button>().First(b => b.Text.Contains(answer)).PerformClick();
                    }
                    else if (onForm != null && seen.Add(f))
                    {
                        onForm(f);
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return texts;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }
    }
}
