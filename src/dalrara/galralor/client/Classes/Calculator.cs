/*
 * Turns raw physical test results into scores by looking them up in banded tables that are loaded
 * once from a local SQLite database. The constructor builds three lookups: score bands for six
 * test items per grade and sex, bonus bands for two items per grade and sex, and BMI bands per
 * sex. GradeStandard holds one SexStandard for each grade from 41 to 44, and each SexStandard
 * holds one Standard for sex 0 or 1. Calc, CalcWithAddition and CalcBMI then walk grade, sex and
 * item to pick a table, and TotalScoreGrade maps a total to a level label.
 */
using System;
using System.Text;
using Wish.Utility;
using System.Data.SQLite;

namespace dalrara.galralor.client.Classes
{
    /// <summary>
    /// Every lookup goes grade, then sex, then item. In Calc, a missing level at any step gives a
    /// score of 0 rather than an exception.
    /// </summary>
    public class Calculator
    {
        private GradeStandard mStandard;// 标准，【年级、性别、项目】
        private GradeStandard mAddition;// 加分标准，【年级、性别、项目】
        /// <summary>
        /// BMI bands per sex. Each holds a score and a BeginWeight to EndWeight range, filled by
        /// the second query in LoadStandard.
        /// </summary>
        private BMIStandard mBMI;

        public Calculator()
        {
            mStandard = new GradeStandard();
            mAddition = new GradeStandard();
            mBMI = new BMIStandard();

            // Loading happens here, so building a Calculator opens the database and runs 8
            // standard queries, one BMI query and 16 addition queries before any Calc call can
            // return a real score.
            this.LoadStandard();
        }

        private void LoadStandard()
        {
            using (SQLiteAccess lite = new SQLiteAccess())
            {
                // One command object is reused for every query. Each reader is disposed before
                // CommandText changes and the next ExecuteReader runs.
                using (SQLiteCommand cmd = lite.CreateTextCommand())
                { 
                    // Grades 41 to 44 match the range GradeStandard accepts; its setter would drop
                    // any other grade.
                    for (byte grade = 41; grade <= 44; ++grade)
                    {
                        SexStandard sexStandard = new SexStandard();

                        for (byte sex = 0; sex <= 1; ++sex)
                        {
                            // Rows come best score first, and the band chaining below depends on
                            // that order: each row's item column becomes the Low boundary of that
                            // score's band.
                            cmd.CommandText = "Select Score,Grade,Lung,M1000,M50,Jump,BodyUp,QianQu From Standard Where StudentGrade=" + grade + " And Sex=" + sex + " Order By Score DESC";
                            using (SQLiteDataReader reader = cmd.ExecuteReader())
                            {
                                ItemStandard lung = new ItemStandard();
                                ItemStandard m1000 = new ItemStandard();
                                ItemStandard m50 = new ItemStandard();
                                ItemStandard jump = new ItemStandard();
                                ItemStandard body = new ItemStandard();
                                ItemStandard qian = new ItemStandard();

                                // These are the starting High bounds for the first, best band.
                                // Lung, Jump, BodyUp and QianQu start at float.MaxValue. The two
                                // runs, M1000 and M50, start at float.MinValue, which pairs with
                                // the GetAscScore lookup Calc uses for them.
                                float lungHigh = float.MaxValue;
                                float m1000High = float.MinValue;
                                float m50High = float.MinValue;
                                float jumpHigh = float.MaxValue;
                                float bodyHigh = float.MaxValue;
                                float qianHigh = float.MaxValue;
                                while (reader.Read())
                                {
                                    ScoreStandard lungItem = new ScoreStandard();
                                    lungItem.Score = reader.GetByte(0);
                                    // High is the previous row's Low, so neighbouring bands share
                                    // a boundary. For example, Lung rows of 4800 then 4180 give a
                                    // first band with High MaxValue and Low 4800, and a second
                                    // band with High 4800 and Low 4180.
                                    lungItem.High = lungHigh;
                                    lungItem.Grade = reader.GetString(1);
                                    // Lung is read as Int16 and BodyUp as a byte, while the other
                                    // four items come from decimal columns; all are widened to
                                    // float.
                                    lungItem.Low = reader.GetInt16(2);
                                    lung.Add(lungItem);

                                    lungHigh = lungItem.Low;// 赋值给下一次循环使用


                                    ScoreStandard m1000Item = new ScoreStandard();
                                    m1000Item.Score = reader.GetByte(0);
                                    m1000Item.High = m1000High;
                                    m1000Item.Grade = reader.GetString(1);
                                    m1000Item.Low = (float)reader.GetDecimal(3);
                                    m1000.Add(m1000Item);

                                    m1000High = m1000Item.Low;// 赋值给下一次循环使用


                                    ScoreStandard m50Item = new ScoreStandard();
                                    m50Item.Score = reader.GetByte(0);
                                    m50Item.High = m50High;
                                    m50Item.Grade = reader.GetString(1);
                                    m50Item.Low = (float)reader.GetDecimal(4);
                                    m50.Add(m50Item);

                                    m50High = m50Item.Low;// 赋值给下一次循环使用

                                    ScoreStandard jumpItem = new ScoreStandard();
                                    jumpItem.Score = reader.GetByte(0);
                                    jumpItem.High = jumpHigh;
                                    jumpItem.Grade = reader.GetString(1);
                                    jumpItem.Low = (float)reader.GetDecimal(5);
                                    jump.Add(jumpItem);

                                    jumpHigh = jumpItem.Low;// 赋值给下一次循环使用

                                    ScoreStandard bodyItem = new ScoreStandard();
                                    bodyItem.Score = reader.GetByte(0);
                                    bodyItem.High = bodyHigh;
                                    bodyItem.Grade = reader.GetString(1);
                                    bodyItem.Low = reader.GetByte(6);
                                    body.Add(bodyItem);

                                    bodyHigh = bodyItem.Low;// 赋值给下一次循环使用

                                    ScoreStandard qianItem = new ScoreStandard();
                                    qianItem.Score = reader.GetByte(0);
                                    qianItem.High = qianHigh;
                                    qianItem.Grade = reader.GetString(1);
                                    qianItem.Low = (float)reader.GetDecimal(7);
                                    qian.Add(qianItem);

                                    qianHigh = qianItem.Low;// 赋值给下一次循环使用
                                }

                                // One Standard per grade and sex holds all six item tables. An
                                // empty result set still stores six empty ItemStandard objects.
                                Standard itemStandard = new Standard();
                                itemStandard[StandardItem.Lung] = lung;
                                itemStandard[StandardItem.M1000] = m1000;
                                itemStandard[StandardItem.M50] = m50;
                                itemStandard[StandardItem.Jump] = jump;
                                itemStandard[StandardItem.BodyUp] = body;
                                itemStandard[StandardItem.QianQu] = qian;

                                sexStandard[sex] = itemStandard;
                            }
                        }

                        mStandard[grade] = sexStandard;
                    }

                    // BMI bands are not tied to grade. Low and High come straight from the
                    // BeginWeight and EndWeight columns rather than being chained from the
                    // previous row.
                    cmd.CommandText = "select Sex,Score,BeginWeight,EndWeight From BMIStandard Order By Sex DESC,Score DESC";
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            ScoreStandard item = new ScoreStandard();

                            byte sex = reader.GetByte(0);
                            item.Score = reader.GetByte(1);
                            item.Low = (float)reader.GetDecimal(2);
                            item.High = (float)reader.GetDecimal(3);

                            this.mBMI.Add(sex, item);
                        }
                    }

                    // Bonus tables reuse the grade and sex layout, but each Standard here has only
                    // M1000 and BodyUp assigned.
                    for (byte grade = 41; grade <= 44; ++grade)
                    {
                        SexStandard sexStandard = new SexStandard();

                        for (byte sex = 0; sex <= 1; ++sex)
                        {
                            Standard itemStandard = new Standard();

                            // x selects the item: 0 loads the M1000 bonus bands and 1 loads the
                            // BodyUp bands, each from its own query.
                            for (byte x = 0; x <= 1; ++x)
                            {
                                byte AdditionType = 0;
                                // Grades 41 and 42 share AdditionType 1 and 3, while grades 43 and
                                // 44 share 2 and 4. For example, grade 43 with x=1 queries
                                // AdditionType 4.
                                switch (grade)
                                {
                                    case 41:
                                        AdditionType = (x == 0) ? (byte)1 : (byte)3;
                                        break;
                                    case 42:
                                        AdditionType = (x == 0) ? (byte)1 : (byte)3;
                                        break;
                                    case 43:
                                        AdditionType = (x == 0) ? (byte)2 : (byte)4;
                                        break;
                                    case 44:
                                        AdditionType = (x == 0) ? (byte)2 : (byte)4;
                                        break;
                                }
                                // The query filters on sex but not on grade. Grade only picks the
                                // AdditionType, so grades that share a type get identical bonus
                                // bands.
                                cmd.CommandText = "Select Score,TestResult From Addition Where AdditionType=" + AdditionType + " And Sex=" + sex + " Order By Score DESC";

                                using (SQLiteDataReader reader = cmd.ExecuteReader())
                                {
                                    ItemStandard m1000 = new ItemStandard();
                                    ItemStandard body = new ItemStandard();

                                    // Both lists are created on every pass, but only the one
                                    // matching x is filled and stored; the starting bounds mirror
                                    // those used for the base M1000 and BodyUp tables.
                                    float m1000High = float.MinValue;
                                    float bodyHigh = float.MaxValue;

                                    while (reader.Read())
                                    {
                                        if (x == 0)
                                        {
                                            ScoreStandard m1000Item = new ScoreStandard();
                                            m1000Item.Score = reader.GetByte(0);
                                            m1000Item.High = m1000High;
                                            m1000Item.Low = (float)reader.GetDecimal(1);
                                            m1000.Add(m1000Item);

                                            m1000High = m1000Item.Low;// 赋值给下一次循环使用
                                        }
                                        else
                                        {
                                            ScoreStandard bodyItem = new ScoreStandard();
                                            bodyItem.Score = reader.GetByte(0);
                                            bodyItem.High = bodyHigh;
                                            bodyItem.Low = (float)reader.GetDecimal(1);
                                            body.Add(bodyItem);

                                            bodyHigh = bodyItem.Low;// 赋值给下一次循环使用
                                        }
                                    }

                                    if (x == 0)
                                    {
                                        itemStandard[StandardItem.M1000] = m1000;
                                    }
                                    else
                                    {
                                        itemStandard[StandardItem.BodyUp] = body;
                                    }
                                }
                            }

                            sexStandard[sex] = itemStandard;
                        }

                        mAddition[grade] = sexStandard;
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 when the grade is outside 41 to 44 or the sex or item has no table. Otherwise
        /// it scores BodyUp with GetEqualScore, M1000 and M50 with GetAscScore, and every other
        /// item with GetScore on the bands loaded for that grade and sex.
        /// </summary>
        public byte Calc(float result, StandardItem item, byte grade, byte sex)
        {
            byte score = 0;
            SexStandard standard = this.mStandard[grade];
            if (standard != null)
            {
                Standard itemStandard = standard[sex];
                if (itemStandard != null)
                {
                    ItemStandard itemStd = itemStandard[item];
                    if (itemStd != null)
                    {
                        switch (item)
                        {
                            case StandardItem.BodyUp:
                                score = itemStd.GetEqualScore(result);
                                break;
                            case StandardItem.M1000:
                            case StandardItem.M50:
                                score = itemStd.GetAscScore(result);
                                break;
                            default:
                                score = itemStd.GetScore(result);
                                break;
                        }
                    }
                }
            }

            return score;
        }

        /// <summary>
        /// Computes the base score exactly as Calc does, then may write a bonus into addition. For
        /// M1000 the bonus is looked up only when M8001KHasAddition accepts the result; otherwise
        /// addition keeps the caller's value. For BodyUp it is always set, to 0 when
        /// OneMinuteHasAddition rejects the result. For any other item it is left untouched.
        /// </summary>
        public byte CalcWithAddition(float result, StandardItem item, byte grade, byte sex, ref byte addition)
        {
            byte score = 0;
            SexStandard standard = this.mStandard[grade];
            if (standard != null)
            {
                Standard itemStandard = standard[sex];
                if (itemStandard != null)
                {
                    ItemStandard itemStd = itemStandard[item];
                    if (itemStd != null)
                    {
                        switch (item)
                        {
                            case StandardItem.BodyUp:
                                score = itemStd.GetEqualScore(result);
                                break;
                            case StandardItem.M1000:
                            case StandardItem.M50:
                                score = itemStd.GetAscScore(result);
                                break;
                            default:
                                score = itemStd.GetScore(result);
                                break;
                        }
                    }

                    // The bonus check runs even when the base table for the item was missing,
                    // because it only needs the Standard for this grade and sex to decide whether
                    // a bonus applies.
                    if (item == StandardItem.M1000)
                    {
                        if (itemStandard.M8001KHasAddition(result))
                        {
                            // Grade is already known to be 41 to 44 here because mStandard
                            // returned a table, and LoadStandard filled mAddition for the same
                            // grades and sexes.
                            Standard standardAddition = this.mAddition[grade][sex];
                            // This uses the same ascending lookup as the base M1000 score, but on
                            // the bonus bands from AdditionType 1 or 2.
                            addition = standardAddition[StandardItem.M1000].GetAscScore(result);
                        }
                    }
                    else if (item == StandardItem.BodyUp)
                    {
                        // Convert.ToByte rounds the float to the nearest whole number, with halves
                        // going to the even one, and throws OverflowException outside 0 to 255. So
                        // 42.5 is checked as 42, while the bonus lookup below still receives 42.5.
                        if (itemStandard.OneMinuteHasAddition(Convert.ToByte(result)))
                        {
                            Standard standardAddition = this.mAddition[grade][sex];
                            addition = standardAddition[StandardItem.BodyUp].GetEqualScore(result);
                        }
                        else
                        {
                            addition = 0;
                        }
                    }
                }
            }

            return score;
        }

        /// <summary>
        /// Delegates entirely to the per-sex BMI bands, passing height and weight on unchanged.
        /// </summary>
        public byte CalcBMI(float height, float weight, byte sex)
        {
            return this.mBMI.GetScore(sex, height, weight);
        }

        /// <summary>
        /// Maps a total to one of four level labels using thresholds of 90, 80 and 60, each
        /// inclusive. For example, 89.9 gets the second label and 59.99 gets the last.
        /// </summary>
        public string TotalScoreGrade(float score)
        {
            if (score >= 90f)
            {
                return "优秀";
            }
            else if (score >= 80f)
            {
                return "良好";
            }
            else if (score >= 60f)
            {
                return "及格";
            }
            else
            {
                return "不及格";
            }
        }
    }

    /// <summary>
    /// Holds one SexStandard per grade, mapping grades 41 to 44 onto array slots 0 to 3, so grade
    /// 43 lands in slot 2. Reading any other grade returns null and writing it is silently ignored,
    /// which is how Calc ends up returning 0 for unknown grades.
    /// </summary>
    public class GradeStandard
    {
        /// <summary>
        /// 年级【41-44】
        /// </summary>
        public SexStandard this[byte grade]
        {
            get
            {
                if (grade < 41 || grade > 44)
                {
                    return null;
                }
                else
                {
                    return this.mStandards[grade - 41];
                }
            }
            set
            {
                if (grade < 41 || grade > 44)
                {
                    return;
                }
                else
                {
                    this.mStandards[grade - 41] = value;
                }
            }
        }

        /// <summary>
        /// Slots stay null until LoadStandard assigns them.
        /// </summary>
        private SexStandard[] mStandards = new SexStandard[4];
    }

    /// <summary>
    /// Holds one Standard per sex, indexed directly by sex 0 or 1. Reading sex 2 or higher returns
    /// null and writing it does nothing.
    /// </summary>
    public class SexStandard
    {
        /// <summary>
        /// 【0，1】
        /// </summary>
        public Standard this[byte sex]
        {
            get
            {
                if (sex < 0 || sex > 1)
                {
                    return null;
                }
                else
                {
                    return this.mStandards[sex];
                }
            }
            set
            {
                if (sex < 0 || sex > 1)
                {
                    return;
                }
                else
                {
                    this.mStandards[sex] = value;
                }
            }
        }

        private Standard[] mStandards = new Standard[2];
    }
}
