/*
 * Shows one student's physical test results and lets the user edit and save them. The caller sets
 * StudentCode. Load then reads the "inputCheck" configuration section into mCollection, which must
 * happen before Shown or any recalculation uses it. Shown looks up the student to fill mStudentID,
 * mSex and mGrade, then loads any saved TestScore row. Key filters limit what each box accepts,
 * and leaving one of the eight scored boxes reruns CalcTotal through SysGlobal.gCalculator. OK
 * checks all fourteen boxes against JavaScript range rules before inserting or updating the row.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using Noesis.Javascript;
using Wish.IO;

namespace dalrara.galralor.client
{
    public partial class frmEditScore : Form
    {
        /// <summary>
        /// 存储学生ID
        /// </summary>
        private long mStudentID;
        /// <summary>
        /// Set by LoadStudentInfo to 1 when the sex column is "男" and 0 otherwise; passed to every
        /// calculator call.
        /// </summary>
        private byte mSex;
        /// <summary>
        /// Taken from the Student.Grade column and passed to the calculator alongside mSex.
        /// </summary>
        private byte mGrade;
        /// <summary>
        /// 针对输入数据有效性检查的集合
        /// </summary>
        private InputCheckCollection mCollection;
        /// <summary>
        /// Created on first use by btnOK_Click or CalcTotal and disposed in
        /// frmEditScore_FormClosed, so one context serves every rule run while the form is open.
        /// </summary>
        private JavascriptContext jsContext;
        /// <summary>
        /// Holds the code the caller passes in, then is overwritten with the code read from the
        /// database in LoadStudentInfo.
        /// </summary>
        private string _StudentCode = string.Empty;

        public frmEditScore()
        {
            InitializeComponent();
        }
        //数字型输入框校验
        private void NDecKeyPress(object sender, KeyPressEventArgs e)
        {
            #region 判断输入的字符是否为数字
            // Key filter for txtQianQu: digits and backspace pass, a '.' is refused when the box
            // is empty or already holds one, and a '-' is refused unless the caret is at position
            // 0. For example, "12" then '.' gives "12.", and a second '.' is dropped.
            if (e.KeyChar == (char)Keys.Back)
            {
                //退格键
            }
            else if (e.KeyChar == '.')
            {
                //输入小数点
                if ((sender as TextBox).Text.Length == 0)
                {
                    e.Handled = true;
                    return;
                }
                if ((sender as TextBox).Text.IndexOf('.') > -1)
                {
                    //字符串中以有一个小数点，再次输入则返回
                    e.Handled = true;
                    return;
                }
            }
            else if (e.KeyChar == '-')
            {
                //输入负号
                if ((sender as TextBox).SelectionStart != 0)
                {
                    e.Handled = true;
                    return;
                }
            }
            else if (!Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
            #endregion
        }
        /// <summary>
        /// Same as NDecKeyPress but with no '-' branch, so a minus falls into the non-digit case
        /// and is refused; used by the height, weight, jump, run and naked-eye boxes.
        /// </summary>
        private void DecKeyPress(object sender, KeyPressEventArgs e)
        {
            #region 判断输入的字符是否为数字
            if (e.KeyChar == (char)Keys.Back)
            {
                //退格键
            }
            else if (e.KeyChar == '.')
            {
                //输入小数点
                if ((sender as TextBox).Text.Length == 0)
                {
                    e.Handled = true;
                    return;
                }
                if ((sender as TextBox).Text.IndexOf('.') > -1)
                {
                    //字符串中以有一个小数点，再次输入则返回
                    e.Handled = true;
                    return;
                }
            }
            else if (!Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
            #endregion
        }
        /// <summary>
        /// Lets through only digits and backspace, so the lung, one-minute and EyeQ boxes can only
        /// hold unsigned whole numbers.
        /// </summary>
        private void IntKeyPress(object sender, KeyPressEventArgs e)
        {
            #region 判断输入的字符是否为数字
            if (e.KeyChar == (char)Keys.Back)
            {
                //退格键
            }
            else if (!Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
            #endregion
        }
        /// <summary>
        /// Integer filter that also allows a '-' typed at position 0; used by the two EyeC boxes,
        /// whose codes include -1.
        /// </summary>
        private void NIntKeyPress(object sender, KeyPressEventArgs e)
        {
            #region 判断输入的字符是否为数字
            if (e.KeyChar == (char)Keys.Back)
            {
                //退格键
            }
            else if (e.KeyChar == '-')
            {
                //输入负号
                if ((sender as TextBox).SelectionStart != 0)
                {
                    e.Handled = true;
                    return;
                }
            }
            else if (!Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
            #endregion
        }

        /// <summary>
        /// Throws when the section is absent, so the form cannot reach Shown without a rule
        /// collection for CalcTotal and btnOK_Click.
        /// </summary>
        private void frmEditScore_Load(object sender, EventArgs e)
        {
            //读取配置文件
            object section = ConfigurationManager.GetSection("inputCheck");
            if (section == null)
                throw new Exception("数据有效检查配置信息不存在");
            mCollection = (InputCheckCollection)section;
        }
        /// <summary>
        /// 学号
        /// </summary>
        public string StudentCode 
        {
            get { return _StudentCode; }
            set { _StudentCode = value; } 
        }

        /// <summary>
        /// Validates the fourteen boxes in array order and stops at the first failure, marking only
        /// that box. Boxes after it keep whatever error mark they had before.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            //检查数据
            if (jsContext == null)
                jsContext = new JavascriptContext();

            // Several boxes share a Tag ("Eye", "EyeQ", "EyeC" for left and right), so each pair
            // is checked by the same rule.
            TextBox[] arr = new TextBox[] { txtHeight, txtWeight, txtLung, txtM50, txtJump, txtQianQu, txtM8001K, txtOneMinute, txtLeftEye, txtRightEye, txtLeftEyeQ, txtRightEyeQ, txtLeftEyeC, txtRightEyeC };

            foreach (TextBox txt in arr)
            {
                string s = txt.Text.Trim();
                float v = 0;
                if (string.IsNullOrEmpty(s))
                {
                    //输入框不能为空
                    this.errProvider.SetError(txt, "请输入测试结果");
                    return;
                }
                else
                {
                    if (!float.TryParse(s, out v))
                    {
                        //输入不是有效数字
                        this.errProvider.SetError(txt, "输入不是有效的数字");
                        return;
                    }
                    else
                    {
                        // The rule looked up by the box's Tag is a format string; {0} is replaced
                        // by the parsed number, and the resulting script is run. A true result
                        // means the value is out of range.
                        string jsCode = string.Format(mCollection[txt.Tag.ToString()], v);
                        bool result = (bool)jsContext.Run(jsCode);
                        if (result)
                        {
                            //取值不在有效范围内
                            this.errProvider.SetError(txt, "输入的内容不在有效取值范围内");
                            // A failure leaves the dialog open with the mark set on the offending
                            // box; nothing is written to the database.
                            return;
                        }
                        else
                        {
                            //输入有效
                            this.errProvider.SetError(txt, "");
                        }
                    }
                }
            }
            using (SQLiteCommand cmd = SysGlobal.gDB.Database.CreateTextCommand())
            {
                //将数据保存到数据库
                cmd.CommandText = "select ID from TestScore Where StudentID=" + mStudentID;
                object id = cmd.ExecuteScalar();
                // Stays -1 when the student has no TestScore row yet, which selects the insert
                // branch below.
                long testID = -1;
                if (id != null && !(id is DBNull))
                    testID = long.Parse(id.ToString());

                // An existing row is updated in place and its ModifyCount is increased by one;
                // otherwise a new row is inserted for mStudentID.
                if (testID > 0)
                {
                    //修改记录
                    cmd.CommandText = "Update TestScore Set Height=@Height,Weight=@Weight,Lung=@Lung,M50=@M50,Jump=@Jump,QianQu=@QianQu,M8001K=@M8001K,OneMinute=@OneMinute,LeftEye=@LeftEye,RightEye=@RightEye,LeftEyeQ=@LeftEyeQ,RightEyeQ=@RightEyeQ,LeftEyeC=@LeftEyeC,RightEyeC=@RightEyeC,ModifyCount=ModifyCount+1 Where ID=" + testID;
                }
                else
                {
                    //插入记录
                    cmd.CommandText = "Insert Into TestScore(StudentID,Height,Weight,Lung,M50,Jump,QianQu,M8001K,OneMinute,LeftEye,RightEye,LeftEyeQ,RightEyeQ,LeftEyeC,RightEyeC) Values(" + mStudentID + ",@Height,@Weight,@Lung,@M50,@Jump,@QianQu,@M8001K,@OneMinute,@LeftEye,@RightEye,@LeftEyeQ,@RightEyeQ,@LeftEyeC,@RightEyeC)";
                }
                // Decimal results are stored as fixed-point strings: one decimal for most items,
                // two for jump and the long run. For example, "2.6" is saved as "2.60" and
                // "170.26" as "170.3".
                cmd.Parameters.AddWithValue("@Height", string.Format("{0:F01}", float.Parse(txtHeight.Text.Trim())));
                cmd.Parameters.AddWithValue("@Weight", string.Format("{0:F01}", float.Parse(txtWeight.Text.Trim())));
                // ushort.Parse accepts only whole numbers from 0 to 65535, so the lung value must
                // fit that range to be saved.
                cmd.Parameters.AddWithValue("@Lung", ushort.Parse(txtLung.Text.Trim()));
                cmd.Parameters.AddWithValue("@M50", string.Format("{0:F01}", float.Parse(txtM50.Text.Trim())));
                cmd.Parameters.AddWithValue("@Jump", string.Format("{0:F02}", float.Parse(txtJump.Text.Trim())));
                cmd.Parameters.AddWithValue("@QianQu", string.Format("{0:F01}", float.Parse(txtQianQu.Text.Trim())));
                cmd.Parameters.AddWithValue("@M8001K", string.Format("{0:F02}", float.Parse(txtM8001K.Text.Trim())));
                // byte.Parse accepts only 0 to 255, so the one-minute count must fall in that
                // range.
                cmd.Parameters.AddWithValue("@OneMinute", byte.Parse(txtOneMinute.Text.Trim()));
                cmd.Parameters.AddWithValue("@LeftEye", string.Format("{0:F01}", float.Parse(txtLeftEye.Text.Trim())));
                cmd.Parameters.AddWithValue("@RightEye", string.Format("{0:F01}", float.Parse(txtRightEye.Text.Trim())));
                cmd.Parameters.AddWithValue("@LeftEyeQ", int.Parse(txtLeftEyeQ.Text.Trim()));
                cmd.Parameters.AddWithValue("@RightEyeQ", int.Parse(txtRightEyeQ.Text.Trim()));
                cmd.Parameters.AddWithValue("@LeftEyeC", int.Parse(txtLeftEyeC.Text.Trim()));
                cmd.Parameters.AddWithValue("@RightEyeC", int.Parse(txtRightEyeC.Text.Trim()));
                cmd.ExecuteNonQuery();

                // Setting DialogResult closes the form when it is shown as a dialog, and the
                // caller sees OK only after a successful save.
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// 计算总分和等级
        /// </summary>
        private void CalcTotal()
        {
            // Recomputes the item scores and the weighted total from the eight scored boxes; the
            // eye boxes do not count.
            if (jsContext == null)
                jsContext = new JavascriptContext();
            if (SysGlobal.gCalculator == null)
                SysGlobal.gCalculator = new Classes.Calculator();

            byte csBMI = 0;
            byte csLung = 0;
            byte csM50 = 0;
            byte csJump = 0;
            byte csQianqu = 0;
            byte cs8001k = 0;
            byte csBodyUp = 0;
            byte csBodyUpAddition = 0;
            byte cs8001kAddition = 0;
            // Item score labels are cleared first, so a box that is now invalid shows no stale
            // score.
            labSHW.Text = "";
            labSL.Text = "";
            labSM5.Text = "";
            labSJ.Text = "";
            labSM8.Text = "";
            labSQ.Text = "";
            labSO.Text = "";
            TextBox[] arr = new TextBox[] { txtHeight, txtWeight, txtLung, txtM50, txtJump, txtQianQu, txtM8001K, txtOneMinute };
            // Set by any empty, unparsable or out-of-range box. The loop still goes on scoring
            // later valid boxes, but no total is produced.
            bool clearPanel = false;
            foreach (TextBox txt in arr)
            {
                string s = txt.Text.Trim();
                float v = 0;
                if (string.IsNullOrEmpty(s))
                {
                    //输入框不能为空
                    labTotalScore.Text = "-";
                    labGrade.Text = "-";
                    clearPanel = true;
                }
                else
                {
                    if (!float.TryParse(s, out v))
                    {
                        //输入不是有效数字
                        labTotalScore.Text = "-";
                        labGrade.Text = "-";
                        clearPanel = true;
                    }
                    else
                    {
                        string jsCode = string.Format(mCollection[txt.Tag.ToString()], v);
                        bool result = (bool)jsContext.Run(jsCode);
                        if (result)
                        {
                            //取值不在有效范围内
                            labTotalScore.Text = "-";
                            labGrade.Text = "-";
                            clearPanel = true;
                        }
                        else
                        {
                            //输入有效
                            switch (txt.Tag.ToString())
                            {
                                // BMI needs both height and weight. Height comes before weight in
                                // the array, so a bad height has already set clearPanel and this
                                // continue skips the BMI.
                                case "Weight":
                                    if (clearPanel) continue;
                                    csBMI = SysGlobal.gCalculator.CalcBMI(float.Parse(txtHeight.Text), float.Parse(txtWeight.Text), mSex);
                                    labSHW.Text = csBMI.ToString();
                                    break;
                                case "Lung":
                                    csLung = SysGlobal.gCalculator.Calc(short.Parse(txtLung.Text), Classes.StandardItem.Lung, mGrade, mSex);
                                    labSL.Text = csLung.ToString();
                                    break;
                                case "M50":
                                    csM50 = SysGlobal.gCalculator.Calc(float.Parse(txtM50.Text), Classes.StandardItem.M50, mGrade, mSex);
                                    labSM5.Text = csM50.ToString();
                                    break;
                                case "Jump":
                                    csJump = SysGlobal.gCalculator.Calc(float.Parse(txtJump.Text), Classes.StandardItem.Jump, mGrade, mSex);
                                    labSJ.Text = csJump.ToString();
                                    break;
                                case "QianQu":
                                    csQianqu = SysGlobal.gCalculator.Calc(float.Parse(txtQianQu.Text), Classes.StandardItem.QianQu, mGrade, mSex);
                                    labSQ.Text = csQianqu.ToString();
                                    break;
                                case "M8001K":
                                    // Returns the base score and writes any extra points into
                                    // cs8001kAddition; the label then shows them as "base+extra",
                                    // for example "100+3".
                                    cs8001k = SysGlobal.gCalculator.CalcWithAddition(float.Parse(txtM8001K.Text), Classes.StandardItem.M1000, mGrade, mSex, ref cs8001kAddition);
                                    if (cs8001kAddition > 0)
                                        labSM8.Text = string.Format("{0}+{1}", cs8001k, cs8001kAddition);
                                    else
                                        labSM8.Text = cs8001k.ToString();
                                    break;
                                case "OneMinute":
                                    csBodyUp = SysGlobal.gCalculator.CalcWithAddition(float.Parse(txtOneMinute.Text), Classes.StandardItem.BodyUp, mGrade, mSex, ref csBodyUpAddition);

                                    if (csBodyUpAddition > 0)
                                        labSO.Text = string.Format("{0}+{1}", csBodyUp, csBodyUpAddition);
                                    else
                                        labSO.Text = csBodyUp.ToString();
                                    break;
                            }
                        }
                    }
                }
            }
            if (clearPanel) return;
            // The weights 0.15, 0.15, 0.20, 0.10, 0.10, 0.20 and 0.10 sum to 1.0, and the extra
            // points are added unweighted. For BMI 100, lung 80, M50 90, jump 70, QianQu 60, run
            // 85, body-up 75 and body-up extra 2, the total is 82.5 + 2 = 84.5.
            float totalP = (float)Math.Round(csBMI * 0.15f + csLung * 0.15f + csM50 * 0.20f + csJump * 0.10f + csQianqu * 0.10f + cs8001k * 0.20f + csBodyUp * 0.10f + csBodyUpAddition + cs8001kAddition, 1);
            string grade = SysGlobal.gCalculator.TotalScoreGrade(totalP);
            labTotalScore.Text = string.Format("{0:F01}", totalP);
            labGrade.Text = grade;


        }
    

        /// <summary>
        /// Releases the script context only if one of the checks ever created it.
        /// </summary>
        private void frmEditScore_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (jsContext != null)
                jsContext.Dispose();
        }

        /// <summary>
        /// Runs after Load, so mCollection is ready. Student info must load first because LoadScore
        /// queries by the mStudentID it sets.
        /// </summary>
        private void frmEditScore_Shown(object sender, EventArgs e)
        {
            //加载学生信息
            LoadStudentInfo(_StudentCode);
            //加载体测信息
            LoadScore();
        }

        /// <summary>
        /// Fills the boxes from the student's first TestScore row and then scores them. When no row
        /// exists, the boxes stay empty and CalcTotal is not called.
        /// </summary>
        private void LoadScore()
        {
            using (SQLiteCommand cmd = SysGlobal.gDB.Database.CreateTextCommand())
            {
                cmd.CommandText = "select * from TestScore Where StudentID=" + mStudentID;
                using (SQLiteDataReader r = cmd.ExecuteReader())
                {
                    if (r.Read())
                    {
                        // Saved values are shown with the same decimal places used when saving, so
                        // reopening and pressing OK writes them back unchanged.
                        txtHeight.Text = string.Format("{0:F01}", r.GetDecimal(r.GetOrdinal("Height")));
                        txtWeight.Text = string.Format("{0:F01}", r.GetDecimal(r.GetOrdinal("Weight")));
                        txtLung.Text = r.GetInt16(r.GetOrdinal("Lung")).ToString();
                        txtM50.Text = string.Format("{0:F01}", r.GetDecimal(r.GetOrdinal("M50")));
                        txtJump.Text = string.Format("{0:F02}", r.GetDecimal(r.GetOrdinal("Jump")));
                        txtM8001K.Text = string.Format("{0:F02}", r.GetDecimal(r.GetOrdinal("M8001K")));
                        txtQianQu.Text = string.Format("{0:F01}", r.GetDecimal(r.GetOrdinal("QianQu")));
                        txtOneMinute.Text = r.GetByte(r.GetOrdinal("OneMinute")).ToString();
                        txtLeftEye.Text = string.Format("{0:F01}", r.GetDecimal(r.GetOrdinal("LeftEye")));
                        txtRightEye.Text = string.Format("{0:F01}", r.GetDecimal(r.GetOrdinal("RightEye")));
                        txtLeftEyeQ.Text = r.GetInt16(r.GetOrdinal("LeftEyeQ")).ToString();
                        txtRightEyeQ.Text = r.GetInt16(r.GetOrdinal("RightEyeQ")).ToString();
                        txtLeftEyeC.Text = r.GetInt16(r.GetOrdinal("LeftEyeC")).ToString();
                        txtRightEyeC.Text = r.GetInt16(r.GetOrdinal("RightEyeC")).ToString();
                        CalcTotal();
                    }
                }
            }
        }

        /// <summary>
        /// Reads the student and class name by code. Columns are read by position, so the select
        /// list order (ID, Code, RealName, Sex, ClassName, Grade) must stay as written.
        /// </summary>
        private void LoadStudentInfo(string studentCode)
        {
            using (SQLiteCommand cmd = SysGlobal.gDB.Database.CreateTextCommand())
            {
                cmd.CommandText = "select A.ID,A.Code,A.RealName,A.Sex,B.ClassName,A.Grade From Student A inner join SchoolClass B On A.ClassID=B.ID Where A.Code=@Code";
                cmd.Parameters.AddWithValue("@Code", studentCode);
                using (SQLiteDataReader r = cmd.ExecuteReader())
                {
                    r.Read();
                    mStudentID = r.GetInt64(0);
                    _StudentCode = r.GetString(1);
                    labCode.Text = r.GetString(1);
                    labName.Text = r.GetString(2);
                    labSex.Text = r.GetString(3);
                    labClass.Text = r.GetString(4);
                    mGrade = r.GetByte(5);
                    // Any sex value other than "男" is treated as 0.
                    mSex = r.GetString(3).Equals("男", StringComparison.CurrentCultureIgnoreCase) ? (byte)1 : (byte)0;
                    // Only the captions change by sex; the same two boxes and columns hold the
                    // 1000 m or 800 m run and the pull-up or sit-up count.
                    if (mSex == 1)
                    {
                        //学生为男生
                        labM8001K.Text = "1000米跑:";
                        labOneMinute.Text = "引体向上:";
                    }
                    else
                    {
                        labM8001K.Text = "800米跑:";
                        labOneMinute.Text = "一分钟仰卧起坐:";
                    }
                }
            }
        }

        /// <summary>
        /// Wired to the eight scored boxes only, so leaving an eye box does not recalculate.
        /// </summary>
        private void InputLeave(object sender, EventArgs e)
        {
            //重新计算总分、单项评分
            CalcTotal();
        }

        /// <summary>
        /// Moves the caret to the end so typing appends. As a result, the '-' rule in NDecKeyPress
        /// and NIntKeyPress accepts a minus on entry only when the box is empty, unless the caret
        /// is moved to the start.
        /// </summary>
        private void InputEnter(object sender, EventArgs e)
        {
            (sender as TextBox).SelectionStart = (sender as TextBox).Text.Length;
        }
    }
}
