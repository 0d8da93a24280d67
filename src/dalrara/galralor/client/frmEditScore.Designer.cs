namespace dalrara.galralor.client
{
    partial class frmEditScore
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labName = new System.Windows.Forms.Label();
            this.labCode = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labSex = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.labClass = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtHeight = new System.Windows.Forms.TextBox();
            this.txtWeight = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtLung = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtJump = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtM50 = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtQianQu = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtM8001K = new System.Windows.Forms.TextBox();
            this.labM8001K = new System.Windows.Forms.Label();
            this.txtOneMinute = new System.Windows.Forms.TextBox();
            this.labOneMinute = new System.Windows.Forms.Label();
            this.txtLeftEye = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtRightEye = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtRightEyeQ = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtLeftEyeQ = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtRightEyeC = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.txtLeftEyeC = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.labTotalScore = new System.Windows.Forms.Label();
            this.labGrade = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.errProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.labSHW = new System.Windows.Forms.Label();
            this.labSL = new System.Windows.Forms.Label();
            this.labSM5 = new System.Windows.Forms.Label();
            this.labSJ = new System.Windows.Forms.Label();
            this.labSQ = new System.Windows.Forms.Label();
            this.labSM8 = new System.Windows.Forms.Label();
            this.labSO = new System.Windows.Forms.Label();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(739, 563);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 35);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(638, 563);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 35);
            this.btnOK.TabIndex = 14;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.label1.Location = new System.Drawing.Point(10, 550);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(822, 1);
            this.label1.TabIndex = 33;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.label2.Location = new System.Drawing.Point(12, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(822, 1);
            this.label2.TabIndex = 34;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(32, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 15);
            this.label3.TabIndex = 35;
            this.label3.Text = "姓名:";
            // 
            // labName
            // 
            this.labName.AutoSize = true;
            this.labName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labName.ForeColor = System.Drawing.Color.RoyalBlue;
            this.labName.Location = new System.Drawing.Point(83, 23);
            this.labName.Name = "labName";
            this.labName.Size = new System.Drawing.Size(15, 15);
            this.labName.TabIndex = 36;
            this.labName.Text = "-";
            // 
            // labCode
            // 
            this.labCode.AutoSize = true;
            this.labCode.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labCode.ForeColor = System.Drawing.Color.RoyalBlue;
            this.labCode.Location = new System.Drawing.Point(297, 23);
            this.labCode.Name = "labCode";
            this.labCode.Size = new System.Drawing.Size(15, 15);
            this.labCode.TabIndex = 38;
            this.labCode.Text = "-";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(246, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(45, 15);
            this.label5.TabIndex = 37;
            this.label5.Text = "学号:";
            // 
            // labSex
            // 
            this.labSex.AutoSize = true;
            this.labSex.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labSex.ForeColor = System.Drawing.Color.RoyalBlue;
            this.labSex.Location = new System.Drawing.Point(543, 23);
            this.labSex.Name = "labSex";
            this.labSex.Size = new System.Drawing.Size(15, 15);
            this.labSex.TabIndex = 40;
            this.labSex.Text = "-";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(492, 23);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(45, 15);
            this.label6.TabIndex = 39;
            this.label6.Text = "性别:";
            // 
            // labClass
            // 
            this.labClass.AutoSize = true;
            this.labClass.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labClass.ForeColor = System.Drawing.Color.RoyalBlue;
            this.labClass.Location = new System.Drawing.Point(83, 52);
            this.labClass.Name = "labClass";
            this.labClass.Size = new System.Drawing.Size(15, 15);
            this.labClass.TabIndex = 42;
            this.labClass.Text = "-";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(32, 52);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(45, 15);
            this.label7.TabIndex = 41;
            this.label7.Text = "班级:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(7, 99);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(130, 15);
            this.label4.TabIndex = 43;
            this.label4.Text = "身高:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtHeight
            // 
            this.txtHeight.Location = new System.Drawing.Point(138, 94);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new System.Drawing.Size(70, 25);
            this.txtHeight.TabIndex = 0;
            this.txtHeight.Tag = "Height";
            this.txtHeight.Enter += new System.EventHandler(this.InputEnter);
            this.txtHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DecKeyPress);
            this.txtHeight.Leave += new System.EventHandler(this.InputLeave);
            // 
            // txtWeight
            // 
            this.txtWeight.Location = new System.Drawing.Point(396, 94);
            this.txtWeight.Name = "txtWeight";
            this.txtWeight.Size = new System.Drawing.Size(70, 25);
            this.txtWeight.TabIndex = 1;
            this.txtWeight.Tag = "Weight";
            this.txtWeight.Enter += new System.EventHandler(this.InputEnter);
            this.txtWeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DecKeyPress);
            this.txtWeight.Leave += new System.EventHandler(this.InputLeave);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(273, 99);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(120, 15);
            this.label8.TabIndex = 45;
            this.label8.Text = "体重:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtLung
            // 
            this.txtLung.Location = new System.Drawing.Point(138, 134);
            this.txtLung.Name = "txtLung";
            this.txtLung.Size = new System.Drawing.Size(70, 25);
            this.txtLung.TabIndex = 2;
            this.txtLung.Tag = "Lung";
            this.txtLung.Enter += new System.EventHandler(this.InputEnter);
            this.txtLung.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IntKeyPress);
            this.txtLung.Leave += new System.EventHandler(this.InputLeave);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(7, 139);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(130, 15);
            this.label9.TabIndex = 47;
            this.label9.Text = "肺活量:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtJump
            // 
            this.txtJump.Location = new System.Drawing.Point(138, 214);
            this.txtJump.Name = "txtJump";
            this.txtJump.Size = new System.Drawing.Size(70, 25);
            this.txtJump.TabIndex = 4;
            this.txtJump.Tag = "Jump";
            this.txtJump.Enter += new System.EventHandler(this.InputEnter);
            this.txtJump.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DecKeyPress);
            this.txtJump.Leave += new System.EventHandler(this.InputLeave);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(7, 217);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(130, 15);
            this.label10.TabIndex = 49;
            this.label10.Text = "立定跳远:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtM50
            // 
            this.txtM50.Location = new System.Drawing.Point(138, 174);
            this.txtM50.Name = "txtM50";
            this.txtM50.Size = new System.Drawing.Size(70, 25);
            this.txtM50.TabIndex = 3;
            this.txtM50.Tag = "M50";
            this.txtM50.Enter += new System.EventHandler(this.InputEnter);
            this.txtM50.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DecKeyPress);
            this.txtM50.Leave += new System.EventHandler(this.InputLeave);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(7, 177);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(130, 15);
            this.label11.TabIndex = 51;
            this.label11.Text = "50米跑:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtQianQu
            // 
            this.txtQianQu.Location = new System.Drawing.Point(138, 255);
            this.txtQianQu.Name = "txtQianQu";
            this.txtQianQu.Size = new System.Drawing.Size(70, 25);
            this.txtQianQu.TabIndex = 5;
            this.txtQianQu.Tag = "QianQu";
            this.txtQianQu.Enter += new System.EventHandler(this.InputEnter);
            this.txtQianQu.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NDecKeyPress);
            this.txtQianQu.Leave += new System.EventHandler(this.InputLeave);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(7, 258);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(130, 15);
            this.label12.TabIndex = 53;
            this.label12.Text = "坐位体前屈:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtM8001K
            // 
            this.txtM8001K.Location = new System.Drawing.Point(138, 296);
            this.txtM8001K.Name = "txtM8001K";
            this.txtM8001K.Size = new System.Drawing.Size(70, 25);
            this.txtM8001K.TabIndex = 6;
            this.txtM8001K.Tag = "M8001K";
            this.txtM8001K.Enter += new System.EventHandler(this.InputEnter);
            this.txtM8001K.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DecKeyPress);
            this.txtM8001K.Leave += new System.EventHandler(this.InputLeave);
            // 
            // labM8001K
            // 
            this.labM8001K.Location = new System.Drawing.Point(7, 299);
            this.labM8001K.Name = "labM8001K";
            this.labM8001K.Size = new System.Drawing.Size(130, 15);
            this.labM8001K.TabIndex = 55;
            this.labM8001K.Text = "800米跑:";
            this.labM8001K.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtOneMinute
            // 
            this.txtOneMinute.Location = new System.Drawing.Point(138, 338);
            this.txtOneMinute.Name = "txtOneMinute";
            this.txtOneMinute.Size = new System.Drawing.Size(70, 25);
            this.txtOneMinute.TabIndex = 7;
            this.txtOneMinute.Tag = "OneMinute";
            this.txtOneMinute.Enter += new System.EventHandler(this.InputEnter);
            this.txtOneMinute.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IntKeyPress);
            this.txtOneMinute.Leave += new System.EventHandler(this.InputLeave);
            // 
            // labOneMinute
            // 
            this.labOneMinute.Location = new System.Drawing.Point(7, 341);
            this.labOneMinute.Name = "labOneMinute";
            this.labOneMinute.Size = new System.Drawing.Size(130, 15);
            this.labOneMinute.TabIndex = 57;
            this.labOneMinute.Text = "一分钟仰卧起坐:";
            this.labOneMinute.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtLeftEye
            // 
            this.txtLeftEye.Location = new System.Drawing.Point(138, 379);
            this.txtLeftEye.Name = "txtLeftEye";
            this.txtLeftEye.Size = new System.Drawing.Size(70, 25);
            this.txtLeftEye.TabIndex = 8;
            this.txtLeftEye.Tag = "Eye";
            this.txtLeftEye.Enter += new System.EventHandler(this.InputEnter);
            this.txtLeftEye.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DecKeyPress);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(7, 382);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(130, 15);
            this.label15.TabIndex = 59;
            this.label15.Text = "左眼裸眼视力:";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtRightEye
            // 
            this.txtRightEye.Location = new System.Drawing.Point(396, 382);
            this.txtRightEye.Name = "txtRightEye";
            this.txtRightEye.Size = new System.Drawing.Size(70, 25);
            this.txtRightEye.TabIndex = 9;
            this.txtRightEye.Tag = "Eye";
            this.txtRightEye.Enter += new System.EventHandler(this.InputEnter);
            this.txtRightEye.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DecKeyPress);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(273, 385);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(120, 15);
            this.label16.TabIndex = 61;
            this.label16.Text = "右眼裸眼视力:";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtRightEyeQ
            // 
            this.txtRightEyeQ.Location = new System.Drawing.Point(396, 422);
            this.txtRightEyeQ.Name = "txtRightEyeQ";
            this.txtRightEyeQ.Size = new System.Drawing.Size(70, 25);
            this.txtRightEyeQ.TabIndex = 11;
            this.txtRightEyeQ.Tag = "EyeQ";
            this.txtRightEyeQ.Enter += new System.EventHandler(this.InputEnter);
            this.txtRightEyeQ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IntKeyPress);
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(273, 425);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(120, 15);
            this.label17.TabIndex = 65;
            this.label17.Text = "右眼屈光不正:";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtLeftEyeQ
            // 
            this.txtLeftEyeQ.Location = new System.Drawing.Point(138, 419);
            this.txtLeftEyeQ.Name = "txtLeftEyeQ";
            this.txtLeftEyeQ.Size = new System.Drawing.Size(70, 25);
            this.txtLeftEyeQ.TabIndex = 10;
            this.txtLeftEyeQ.Tag = "EyeQ";
            this.txtLeftEyeQ.Enter += new System.EventHandler(this.InputEnter);
            this.txtLeftEyeQ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IntKeyPress);
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(7, 422);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(130, 15);
            this.label18.TabIndex = 63;
            this.label18.Text = "左眼屈光不正:";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtRightEyeC
            // 
            this.txtRightEyeC.Location = new System.Drawing.Point(396, 459);
            this.txtRightEyeC.Name = "txtRightEyeC";
            this.txtRightEyeC.Size = new System.Drawing.Size(70, 25);
            this.txtRightEyeC.TabIndex = 13;
            this.txtRightEyeC.Tag = "EyeC";
            this.txtRightEyeC.Enter += new System.EventHandler(this.InputEnter);
            this.txtRightEyeC.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NIntKeyPress);
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(273, 462);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(120, 15);
            this.label19.TabIndex = 69;
            this.label19.Text = "右眼串镜:";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtLeftEyeC
            // 
            this.txtLeftEyeC.Location = new System.Drawing.Point(138, 456);
            this.txtLeftEyeC.Name = "txtLeftEyeC";
            this.txtLeftEyeC.Size = new System.Drawing.Size(70, 25);
            this.txtLeftEyeC.TabIndex = 12;
            this.txtLeftEyeC.Tag = "EyeC";
            this.txtLeftEyeC.Enter += new System.EventHandler(this.InputEnter);
            this.txtLeftEyeC.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NIntKeyPress);
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(7, 459);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(130, 15);
            this.label20.TabIndex = 67;
            this.label20.Text = "左眼串镜:";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label21.Location = new System.Drawing.Point(568, 94);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(80, 15);
            this.label21.TabIndex = 71;
            this.label21.Text = "录入规则:";
            // 
            // label22
            // 
            this.label22.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label22.Location = new System.Drawing.Point(568, 126);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(256, 23);
            this.label22.TabIndex = 72;
            this.label22.Text = "身高:按照厘米为单位输入；";
            // 
            // label23
            // 
            this.label23.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label23.Location = new System.Drawing.Point(568, 151);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(256, 15);
            this.label23.TabIndex = 73;
            this.label23.Text = "体重:以公斤为单位输入；";
            // 
            // label24
            // 
            this.label24.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label24.Location = new System.Drawing.Point(568, 179);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(256, 15);
            this.label24.TabIndex = 74;
            this.label24.Text = "肺活量:以毫升为单位输入整数值;";
            // 
            // label25
            // 
            this.label25.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label25.Location = new System.Drawing.Point(568, 207);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(256, 33);
            this.label25.TabIndex = 75;
            this.label25.Text = "50米跑:以秒为单位输入，如成绩为6秒9，则输入: 6.9";
            // 
            // label26
            // 
            this.label26.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label26.Location = new System.Drawing.Point(568, 252);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(256, 34);
            this.label26.TabIndex = 74;
            this.label26.Text = "立定跳远:以米为单位，如2米63，则输入：2.63";
            // 
            // label27
            // 
            this.label27.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label27.Location = new System.Drawing.Point(568, 294);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(256, 34);
            this.label27.TabIndex = 76;
            this.label27.Text = "坐位体前屈:以厘米为单位，保留1位小数";
            // 
            // label28
            // 
            this.label28.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label28.Location = new System.Drawing.Point(568, 336);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(256, 34);
            this.label28.TabIndex = 76;
            this.label28.Text = "800米跑/1000米跑:以分钟为单位，例如：4分17秒，则输入：4.17";
            // 
            // label29
            // 
            this.label29.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label29.Location = new System.Drawing.Point(568, 378);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(256, 34);
            this.label29.TabIndex = 76;
            this.label29.Text = "一分钟仰卧起坐/引体向上:以个位单位的整数";
            // 
            // label30
            // 
            this.label30.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label30.Location = new System.Drawing.Point(568, 420);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(256, 34);
            this.label30.TabIndex = 76;
            this.label30.Text = "裸眼视力：数字格式范围在3.0~5.3之间，3.0以下填 0";
            // 
            // label31
            // 
            this.label31.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label31.Location = new System.Drawing.Point(568, 462);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(256, 34);
            this.label31.TabIndex = 76;
            this.label31.Text = "屈光不正：正常：0，近视：1，远视：2，其他（疾病等其他原因）：3，未测试：9";
            // 
            // label32
            // 
            this.label32.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label32.Location = new System.Drawing.Point(568, 504);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(256, 34);
            this.label32.TabIndex = 76;
            this.label32.Text = "串镜：上升：1，下降：-1，其他：2，正常：0，未测试：9";
            // 
            // label33
            // 
            this.label33.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label33.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.label33.Location = new System.Drawing.Point(568, 115);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(256, 1);
            this.label33.TabIndex = 77;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(7, 504);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(120, 15);
            this.label13.TabIndex = 78;
            this.label13.Text = "总分:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labTotalScore
            // 
            this.labTotalScore.AutoSize = true;
            this.labTotalScore.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labTotalScore.ForeColor = System.Drawing.Color.Red;
            this.labTotalScore.Location = new System.Drawing.Point(140, 504);
            this.labTotalScore.Name = "labTotalScore";
            this.labTotalScore.Size = new System.Drawing.Size(16, 15);
            this.labTotalScore.TabIndex = 79;
            this.labTotalScore.Text = "-";
            // 
            // labGrade
            // 
            this.labGrade.AutoSize = true;
            this.labGrade.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labGrade.ForeColor = System.Drawing.Color.Red;
            this.labGrade.Location = new System.Drawing.Point(396, 504);
            this.labGrade.Name = "labGrade";
            this.labGrade.Size = new System.Drawing.Size(16, 15);
            this.labGrade.TabIndex = 81;
            this.labGrade.Text = "-";
            // 
            // label34
            // 
            this.label34.Location = new System.Drawing.Point(282, 504);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(110, 15);
            this.label34.TabIndex = 80;
            this.label34.Text = "等级:";
            this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // errProvider
            // 
            this.errProvider.ContainerControl = this;
            // 
            // labSHW
            // 
            this.labSHW.AutoSize = true;
            this.labSHW.Location = new System.Drawing.Point(472, 100);
            this.labSHW.Name = "labSHW";
            this.labSHW.Size = new System.Drawing.Size(0, 15);
            this.labSHW.TabIndex = 82;
            // 
            // labSL
            // 
            this.labSL.AutoSize = true;
            this.labSL.Location = new System.Drawing.Point(214, 141);
            this.labSL.Name = "labSL";
            this.labSL.Size = new System.Drawing.Size(0, 15);
            this.labSL.TabIndex = 83;
            // 
            // labSM5
            // 
            this.labSM5.AutoSize = true;
            this.labSM5.Location = new System.Drawing.Point(214, 181);
            this.labSM5.Name = "labSM5";
            this.labSM5.Size = new System.Drawing.Size(0, 15);
            this.labSM5.TabIndex = 84;
            // 
            // labSJ
            // 
            this.labSJ.AutoSize = true;
            this.labSJ.Location = new System.Drawing.Point(214, 221);
            this.labSJ.Name = "labSJ";
            this.labSJ.Size = new System.Drawing.Size(0, 15);
            this.labSJ.TabIndex = 85;
            // 
            // labSQ
            // 
            this.labSQ.AutoSize = true;
            this.labSQ.Location = new System.Drawing.Point(214, 262);
            this.labSQ.Name = "labSQ";
            this.labSQ.Size = new System.Drawing.Size(0, 15);
            this.labSQ.TabIndex = 86;
            // 
            // labSM8
            // 
            this.labSM8.AutoSize = true;
            this.labSM8.Location = new System.Drawing.Point(214, 303);
            this.labSM8.Name = "labSM8";
            this.labSM8.Size = new System.Drawing.Size(0, 15);
            this.labSM8.TabIndex = 87;
            // 
            // labSO
            // 
            this.labSO.AutoSize = true;
            this.labSO.Location = new System.Drawing.Point(214, 345);
            this.labSO.Name = "labSO";
            this.labSO.Size = new System.Drawing.Size(0, 15);
            this.labSO.TabIndex = 88;
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(19, 563);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(75, 35);
            this.btnPrevious.TabIndex = 89;
            this.btnPrevious.Text = "上一个";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Visible = false;
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(100, 563);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 35);
            this.btnNext.TabIndex = 90;
            this.btnNext.Text = "下一个";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Visible = false;
            // 
            // frmEditScore
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(847, 611);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.labSO);
            this.Controls.Add(this.labSM8);
            this.Controls.Add(this.labSQ);
            this.Controls.Add(this.labSJ);
            this.Controls.Add(this.labSM5);
            this.Controls.Add(this.labSL);
            this.Controls.Add(this.labSHW);
            this.Controls.Add(this.labGrade);
            this.Controls.Add(this.label34);
            this.Controls.Add(this.labTotalScore);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label33);
            this.Controls.Add(this.label32);
            this.Controls.Add(this.label31);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.label29);
            this.Controls.Add(this.label28);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.txtRightEyeC);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.txtLeftEyeC);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.txtRightEyeQ);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.txtLeftEyeQ);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.txtRightEye);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.txtLeftEye);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.txtOneMinute);
            this.Controls.Add(this.labOneMinute);
            this.Controls.Add(this.txtM8001K);
            this.Controls.Add(this.labM8001K);
            this.Controls.Add(this.txtQianQu);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.txtM50);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.txtJump);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.txtLung);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtWeight);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtHeight);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labClass);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.labSex);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.labCode);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.labName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEditScore";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "编辑成绩";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmEditScore_FormClosed);
            this.Load += new System.EventHandler(this.frmEditScore_Load);
            this.Shown += new System.EventHandler(this.frmEditScore_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labName;
        private System.Windows.Forms.Label labCode;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labSex;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label labClass;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtHeight;
        private System.Windows.Forms.TextBox txtWeight;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtLung;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtJump;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtM50;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtQianQu;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtM8001K;
        private System.Windows.Forms.Label labM8001K;
        private System.Windows.Forms.TextBox txtOneMinute;
        private System.Windows.Forms.Label labOneMinute;
        private System.Windows.Forms.TextBox txtLeftEye;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtRightEye;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtRightEyeQ;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtLeftEyeQ;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtRightEyeC;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtLeftEyeC;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label labTotalScore;
        private System.Windows.Forms.Label labGrade;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.ErrorProvider errProvider;
        private System.Windows.Forms.Label labSO;
        private System.Windows.Forms.Label labSM8;
        private System.Windows.Forms.Label labSQ;
        private System.Windows.Forms.Label labSJ;
        private System.Windows.Forms.Label labSM5;
        private System.Windows.Forms.Label labSL;
        private System.Windows.Forms.Label labSHW;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnPrevious;
    }
}
