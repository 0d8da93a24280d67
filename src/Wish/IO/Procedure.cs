/*
 * Validates rows loaded into a temporary SQLite table for three kinds of data, and copies them
 * into the permanent tables when a table has no errors. Each Check method appends messages to the
 * row's __Errors text through a series of UPDATE statements. It then counts rows whose __Errors is
 * not null and, only when that count is zero, inserts into SchoolClass, Student or TestScore and
 * drops the temp table; the count is returned either way. CheckStudent and CheckScore report
 * phases through OnImportStep and row counts through OnImportProgress, and CheckScore evaluates
 * range rules taken from CheckCollection, so that property must be set before calling it.
 */
using Noesis.Javascript;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text;

namespace Wish.IO
{
    public class Procedure
    {
        /// <summary>
        /// Format strings keyed by field group such as "Height", "Eye" or "EyeQ"; CheckScore fills
        /// {0} with a value and runs the result as JavaScript, which must yield a bool.
        /// </summary>
        private InputCheckCollection _CheckCollection;
        public InputCheckCollection CheckCollection
        {
            get { return _CheckCollection; }
            set { _CheckCollection = value; }
        }

        /// <summary>
        /// Raised with the phase and the number of items that phase will report progress against.
        /// </summary>
        public event ImportStepHandler OnImportStep;
        /// <summary>
        /// Raised with the number of items processed so far: every tenth row, then once more with
        /// the total.
        /// </summary>
        public event ImportProgress OnImportProgress;
        //班级导入校验

        public int CheckClass(string tempTable, SQLiteCommand cmd)
        {
            // Every check appends with ifnull(__Errors,'')|| so a row can collect several
            // messages, and __Errors stays null only for rows that pass all checks; the final
            // count relies on that.
            cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'班级代码不允许为空;' where [班级代码] is null or length([班级代码])=0";
            cmd.ExecuteNonQuery();
            cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'班级名称不允许为空;' where [班级名称] is null or length([班级名称])=0";
            cmd.ExecuteNonQuery();
            cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'学院代码不允许为空;' where [学院代码] is null or length([学院代码])=0";
            cmd.ExecuteNonQuery();
            cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'学院名称不允许为空;' where [学院名称] is null or length([学院名称])=0";
            cmd.ExecuteNonQuery();
            cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'年级不允许为空;' where [年级] is null or length([年级])=0";
            cmd.ExecuteNonQuery();
            // A value such as 45, or text that does not compare equal to itself after +0, is
            // flagged; a null compares as null here and is left to the emptiness check above.
            cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'年级应该为合法的数字且为41~44之间;' where [年级]+0<>[年级] Or [年级]<41 Or [年级]>44";
            cmd.ExecuteNonQuery();
            cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'学制应该为合法的数字且为2~4之间;' where [学制]+0<>[学制] Or [学制]<2 Or [学制]>4";
            cmd.ExecuteNonQuery();
            // Cross-checks the two columns: grade 43 with 学制 2 gives 43 > 42 and is flagged, while
            // 学制 3 or 4 passes.
            cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'学制与入学年级规则不相符;' where [年级]+0>[学制]+40";
            cmd.ExecuteNonQuery();
            // The inner subquery yields one 学院名称 for the code, taken from a single matching row,
            // so any row whose name differs from that one is flagged.
            cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'院系编号相同但名称不同;' where __ID in (select __ID from  " + tempTable + " a where 学院名称<> (select 学院名称 from " + tempTable + " b where a.[学院代码]=b.[学院代码]))";
            cmd.ExecuteNonQuery();
            // Every row that shares a repeated class code is flagged, including the first
            // occurrence.
            cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'班级代码在本次名单中有重复;' where [班级代码] in (select [班级代码] from " + tempTable + " group by [班级代码] having count([班级代码])>1)";
            cmd.ExecuteNonQuery();
            cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'班级代码在数据库中已存在;' where [班级代码] in (select Code from SchoolClass)";

            cmd.ExecuteNonQuery();
            // The number of rows carrying at least one message decides whether anything is written
            // and is what the method returns.
            cmd.CommandText = "Select Count(*) From " + tempTable + " where __Errors is not null";
            int iscount = int.Parse(cmd.ExecuteScalar().ToString());
            if (iscount == 0)
            {
                // College rows are inserted first, one per distinct code and name not yet in
                // SchoolClass, with ParentCode '00' and zero Grade and SchoolLength; the class
                // rows inserted next refer to them through ParentCode.
                cmd.CommandText = "Insert Into SchoolClass(Code,ClassName,ParentCode,Grade,SchoolLength) Select distinct [学院代码],[学院名称],'00',0,0 From " + tempTable + " Where [学院代码] not in (Select Code From SchoolClass)";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Insert Into SchoolClass(Code,ClassName,ParentCode,Grade,SchoolLength) Select [班级代码],[班级名称],[学院代码],[年级],[学制] From " + tempTable;
                cmd.ExecuteNonQuery();
                // The table is dropped only on success; with errors it stays, holding its __Errors
                // messages.
                cmd.CommandText = "drop table " + tempTable;
                cmd.ExecuteNonQuery();
            }
            return iscount;
        }

        //学生导入校验
        public int CheckStudent(string tempTable, SQLiteCommand cmd)
        {
            // All updates, inserts and the drop share one transaction that is committed whether or
            // not errors were found, so the __Errors messages are kept in the temp table when the
            // count is non-zero; an exception before Commit leaves the transaction uncommitted
            // when it is disposed.
            using (SQLiteTransaction ts = cmd.Connection.BeginTransaction())
            {
                cmd.Transaction = ts;
                cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'学号不允许为空;' where [学号] is null or length([学号])=0";
                cmd.ExecuteNonQuery();

                // Every row whose 学号 occurs more than once is flagged, not only the later copies.
                cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'学号不允许重复;' where [学号] in (select [学号] from (select [学号],Count(*) from "
                    + tempTable + " group by [学号] having count(*)>1))";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'学号在数据库中已存在;' where [学号] in (select Code from Student)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'姓名不允许为空;' where [姓名] is null or length([姓名])=0";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'班级代码不允许为空;' where [班级代码] is null or length([班级代码])=0";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'民族不允许为空;' where [民族] is null or length([民族])=0";
                cmd.ExecuteNonQuery();
                // The 民族 code must be numeric and within 1 to 58 inclusive.
                cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'民族代码必须为有效数字;' where [民族]+0<>[民族] Or [民族]<1 Or [民族]>58";
                cmd.ExecuteNonQuery();

                // A null class code gives null for NOT IN and is not flagged here; the emptiness
                // check above covers it.
                cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'班级代码不存在;' where [班级代码] not in (select Code From SchoolClass)";
                cmd.ExecuteNonQuery();

                // The total row count is the size reported for this step and the final progress
                // value.
                cmd.CommandText = "select count(*) from " + tempTable;
                long ct_count = (long)cmd.ExecuteScalar();

                if (OnImportStep != null)
                    OnImportStep(ImportStepEnum.CheckDatabase, (int)ct_count);


                // ID numbers are checked in C# by CheckCardId; failing __ID values are collected
                // and the flagging updates run only after the reader is closed.
                cmd.CommandText = "Select __ID,[身份证号] From " + tempTable;
                List<int> id_errors = new List<int>();
                int rStudent = 0;
                using (var rd = cmd.ExecuteReader())
                {
                    while (rd.Read())
                    {
                        // A null ID becomes "" and therefore fails the 18-character length test.
                        if (CheckCardId(rd.IsDBNull(1) ? "" : rd.GetString(1)) == false)
                        {
                            id_errors.Add(rd.GetInt32(0));
                        }
                        rStudent++;
                        if (rStudent % 10 == 0)
                        {
                            if (OnImportProgress != null)
                                OnImportProgress(rStudent);
                        }
                    }
                }

                if (OnImportProgress != null)
                    OnImportProgress((int)ct_count);

                // Failing IDs are flagged in batches of up to 20 per IN list: 45 failures give two
                // updates of 20 each, then the remainder branch below handles the last 5.
                if (id_errors.Count > 0)
                {
                    int flag = 0;
                    string set_idstr = "";
                    foreach (int id in id_errors)
                    {
                        set_idstr += string.Format("{0},", id);
                        flag++;
                        if (flag == 20)
                        {
                            cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'身份证号录入有误;' where __ID in (" + set_idstr.Substring(0, set_idstr.Length - 1) + ")";
                            cmd.ExecuteNonQuery();
                            flag = 0;
                            set_idstr = "";
                        }
                    }
                    if (flag > 0)
                    {
                        // Flushes the last partial batch; Substring drops its trailing comma.
                        cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'身份证号录入有误;' where __ID in (" + set_idstr.Substring(0, set_idstr.Length - 1) + ")";
                        cmd.ExecuteNonQuery();
                    }
                }



                cmd.CommandText = "Select Count(*) From " + tempTable + " where __Errors is not null";
                int scount = int.Parse(cmd.ExecuteScalar().ToString());
                if (scount == 0)
                {
                    // Derived columns are added only once the data is known to be valid, since
                    // they are computed from the ID number and lookup tables.
                    cmd.CommandText = "alter table " + tempTable + " add Birthday varchar(64) null";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "alter table " + tempTable + " add Nation varchar(64) null";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "alter table " + tempTable + " add ClassID bigint null";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "alter table " + tempTable + " add Sex varchar(2) null";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "alter table " + tempTable + " add StudentSource varchar(64) null";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "alter table " + tempTable + " add Hometown nvarchar(256) null";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "alter table " + tempTable + " add Grade tinyint null";
                    cmd.ExecuteNonQuery();

                    // Builds a yyyy-MM-dd style text from characters 7–14 of the ID, e.g.
                    // characters 19900102 give '1990-01-02'.
                    cmd.CommandText = "update " + tempTable + " set Birthday=substr([身份证号],7,4)||'-'||substr([身份证号],11,2)||'-'||substr([身份证号],13,2)";
                    cmd.ExecuteNonQuery();
                    // Nation is looked up by the 民族 code; a code with no match leaves it null.
                    cmd.CommandText = "update " + tempTable + " set Nation=(select Nation from Nation where Nation.Code=" + tempTable + ".[民族])";
                    cmd.ExecuteNonQuery();
                    // ClassID must be filled before Grade below, which is read through it.
                    cmd.CommandText = "update " + tempTable + " set ClassID=(select ID from SchoolClass where SchoolClass.Code=" + tempTable + ".[班级代码])";
                    cmd.ExecuteNonQuery();
                    // Uses the parity of the 17th character: an odd digit such as 3 gives '男', an
                    // even one such as 4 gives '女'.
                    cmd.CommandText = "update " + tempTable + " set Sex=case substr([身份证号],17,1)%2 when 0 then '女' else '男' end";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "update " + tempTable + " set StudentSource=substr([身份证号],1,6)";
                    cmd.ExecuteNonQuery();
                    // Exact lookup on the first four characters plus '00', e.g. source '110105'
                    // looks up '110100'.
                    cmd.CommandText = "update " + tempTable + " set Hometown=(select City from IDCodeCity where IDCodeCity.Code=substr(" + tempTable + ".StudentSource,1,4)||'00')";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "select count(*) from " + tempTable + " where Hometown is null";
                    int hometownCount = int.Parse(cmd.ExecuteScalar().ToString());
                    // When any row found no city, the whole column is recomputed using the largest
                    // IDCodeCity code with the same four leading characters; '__' in LIKE matches
                    // exactly two more characters, so '110105' considers codes 1101xx.
                    if (hometownCount > 0)
                    {
                        cmd.CommandText = "update " + tempTable + " set Hometown=(select City from IDCodeCity where IDCodeCity.Code=(select max(Code) from IDCodeCity where Code Like substr(" + tempTable + ".StudentSource,1,4)||'__'))";
                        cmd.ExecuteNonQuery();
                    }


                    cmd.CommandText = "update " + tempTable + " set Grade=(select Grade from SchoolClass where SchoolClass.ID=" + tempTable + ".ClassID)";
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = "Insert Into Student(Code,RealName,Sex,IDCode,Birthday,Nation,Hometown,ClassID,StudentSource,Grade) Select [学号],[姓名],Sex,[身份证号],Birthday,Nation,Hometown,ClassID,StudentSource,Grade From " + tempTable;
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "drop table " + tempTable;
                    cmd.ExecuteNonQuery();
                }
                // Commit runs on both paths, so error messages and any inserts become permanent
                // together.
                ts.Commit();
                return scount;
            }

        }
        //成绩导入校验
        public int CheckScore(string tempTable, SQLiteCommand cmd)
        {
            // These first checks run outside the transactions opened further down.
            cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'学号不允许为空;' where [学号] is null or length([学号])=0";
            cmd.ExecuteNonQuery();
            cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'姓名不允许为空;' where [姓名] is null or length([姓名])=0";
            cmd.ExecuteNonQuery();
            // The message embeds the 学号 itself so the user can see which value was not found.
            cmd.CommandText = "Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'学号('||[学号]||')不存在;' where [学号] is not null and length([学号])>0 and [学号] not in (select Code From Student)";
            cmd.ExecuteNonQuery();
            // testFields and testFields2 are parallel: index i names the same measurement as a
            // TestScore column and as a temp-table column, and both loops below depend on matching
            // order and length.
            string[] testFields = new string[]
            {
                 "Height","Weight","Lung","QianQu","M50","M8001K","OneMinute","Jump","LeftEye","RightEye","LeftEyeQ","RightEyeQ","LeftEyeC","RightEyeC"
            };
            string[] testFields2 = new string[]
            {
                 "身高","体重","肺活量","坐位体前屈","50米跑","800米跑/1000米跑","一分钟仰卧起坐/引体向上","立定跳远","左眼裸眼视力",
                 "右眼裸眼视力","左眼屈光不正","右眼屈光不正","左眼串镜","右眼串镜"
            };
            foreach (var f in testFields2)
            {
                // Only non-empty cells are tested, so a blank measurement is not an error.
                cmd.CommandText = string.Format("Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'{0}不是有效的数字;' where ([{0}] is not null and length([{0}])>0) And [{0}]+0<>[{0}]",
                    f);
                cmd.ExecuteNonQuery();
            }

            // The whole table is loaded into a DataSet so the rows can be walked while cmd is
            // reused for the flagging updates.
            cmd.CommandText = "select * from " + tempTable;
            DataSet ds = new DataSet();

            // A single JavaScript context evaluates every rule for every row.
            using (JavascriptContext ctx = new JavascriptContext())
            {

                using (SQLiteDataAdapter dp = new SQLiteDataAdapter(cmd))
                {
                    dp.Fill(ds);
                }

                if (OnImportStep != null)
                    OnImportStep(ImportStepEnum.CheckDatabase, ds.Tables[0].Rows.Count);

                using (SQLiteTransaction ts = cmd.Connection.BeginTransaction())
                {
                    cmd.Transaction = ts;
                    int rowIndex = 0;
                    foreach (DataRow r in ds.Tables[0].Rows)
                    {
                        rowIndex++;
                        if (rowIndex % 10 == 0)
                        {
                            if (OnImportProgress != null)
                                OnImportProgress(rowIndex);
                        }
                        long idx = (long)r["__ID"];
                        for (int i = 0; i < testFields2.Length; i++)
                        {
                            string f = testFields2[i];
                            object val = r[f];
                            if (val != null && val is DBNull == false)
                            {
                                float fVal;
                                // Text that float cannot parse is skipped here; the SQL pass above
                                // handles non-numeric cells.
                                if (!float.TryParse(val.ToString(), out fVal))
                                    continue;
                                string fName = testFields[i];
                                // Maps a field to its rule key: LeftEye and RightEye share "Eye",
                                // LeftEyeQ becomes "EyeQ", RightEyeC becomes "EyeC", and other
                                // fields such as "M50" use their own name.
                                if (fName.EndsWith("Eye"))
                                {
                                    fName = "Eye";
                                }
                                else if (fName.EndsWith("EyeC") || fName.EndsWith("EyeQ"))
                                {
                                    fName = fName.Substring(fName.Length - 4, 4);
                                }
                                // The rule's {0} receives the parsed value; a true result means
                                // the value is out of range, and a non-bool result would fail the
                                // cast.
                                string js = string.Format(_CheckCollection[fName], fVal);
                                if ((bool)ctx.Run(js))
                                {
                                    cmd.CommandText = string.Format("Update " + tempTable + " Set __Errors=ifnull(__Errors,'')||'{0}不在有效的取值区间;' where __ID=" + idx,
                                    f);
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                    if (OnImportProgress != null)
                        OnImportProgress(ds.Tables[0].Rows.Count);
                    ts.Commit();
                }

            }
            // Counts after both the SQL checks and the rule checks have been committed.
            cmd.CommandText = "select count(*) from " + tempTable + " where __Errors is not null";
            int ErrorCount = int.Parse(cmd.ExecuteScalar().ToString());
            if (ErrorCount == 0)
            {
                //没有错误写入数据库
                cmd.CommandText = "alter table " + tempTable + " add StudentID Integer null";
                cmd.ExecuteNonQuery();
                // StudentID is resolved by matching 学号 to Student.Code; all of these exist, since
                // unknown numbers were flagged earlier.
                cmd.CommandText = "Update " + tempTable + " Set StudentID=(select ID from Student Where Student.Code=" + tempTable + ".[学号])";
                cmd.ExecuteNonQuery();
                // Creates an empty TestScore row for each student who has none, so the per-field
                // updates below have a row to change.
                cmd.CommandText = "Insert Into TestScore(StudentID) Select distinct StudentID From " + tempTable + " where StudentID not in (select StudentID From TestScore)";
                cmd.ExecuteNonQuery();


                // Progress in this step counts fields rather than rows.
                if (OnImportStep != null)
                    OnImportStep(ImportStepEnum.WriteToDatabase, testFields.Length);
                using (SQLiteTransaction ts = cmd.Connection.BeginTransaction())
                {
                    cmd.Transaction = ts;
                    for (int i = 0; i < testFields.Length; i++)
                    {
                        if (OnImportProgress != null)
                            OnImportProgress(i + 1);

                        string cname = testFields2[i];
                        string ename = testFields[i];
                        // For each field every TestScore row of an imported student is set from
                        // the temp table only when the cell is non-empty and numeric; otherwise
                        // ifnull stores 0, so a blank cell replaces an earlier score with 0.
                        cmd.CommandText = string.Format("Update TestScore Set ModifyCount=ModifyCount+{2},[{0}]=ifnull((select [{1}] from " + tempTable + " where " + tempTable + ".StudentID=TestScore.[StudentID] And " +
                            "(" + tempTable + ".[{1}] is not null and length(" + tempTable + ".[{1}])>0) And " +
                            tempTable + ".[{1}]+0=" + tempTable + ".[{1}]),0) " +
                            "Where StudentID in (select StudentID from " + tempTable + ")",
                             ename, cname, i == 0 ? 1 : 0);//一次导入只算一次修改
                        cmd.ExecuteNonQuery();
                    }
                    ts.Commit();
                }
            }
            return ErrorCount;
        }

        /// <summary>
        /// 身份证号码验证
        /// </summary>
        /// <param name="str">身份证号码</param>
        /// <returns>是否正确</returns>
        public static bool CheckCardId(string str)
        {
            //排除明显不是身份号码的字符串
            if (str == null || str.Length != 18)
                return false;

            //身份证号的前17位，理论上放的应该是数字
            string identCode = str.Substring(0, 17);
            //身份证最后一位，代表校验位
            string code = str.Substring(17);
            //字母x指代的是10
            string strVerifyCode = "10X98765432";
            //身份证号其中加权因子
            int[] factorarr = new int[] { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9,10, 5, 8, 4, 2 };

            // Multiplies each of the first 17 digits by its weight and sums them; any non-digit
            // returns false at once. The sum mod 11 indexes strVerifyCode, e.g. remainder 0
            // expects '1' and remainder 2 expects 'X', and the comparison ignores case, so 'x'
            // also matches.
            int checknum = 0;
            for (int i = 0; i < identCode.Length; i++)
            {
                if (identCode[i] < '0' || identCode[i] > '9')
                    return false;
                checknum += Convert.ToInt32(identCode[i].ToString()) * factorarr[i];
            }
            checknum %= 11;

            if (code.Equals(strVerifyCode[checknum].ToString(), StringComparison.OrdinalIgnoreCase))
            { return true; }
            else
                return false;
        }

    }
}
