-- galralor.db的结构与基础数据,程序启动时如果数据库不存在则由此创建
Create Table SysSettings(SettingKey varchar(64) not null primary key, SettingValue nvarchar(256) null);
Insert Into SysSettings(SettingKey,SettingValue) Values('FirstEnter','1'),('Initialized','0');

Create Table SchoolClass(ID integer not null primary key autoincrement, Code varchar(32) not null, ClassName nvarchar(128) not null,
  ParentCode varchar(32) not null, Grade tinyint not null default 0, SchoolLength tinyint not null default 0);

Create Table Student(ID integer not null primary key autoincrement, Code varchar(32) not null, RealName nvarchar(64) not null,
  Sex nvarchar(2) null, IDCode varchar(18) null, Birthday date null, Nation nvarchar(32) null, Hometown nvarchar(256) null,
  ClassID integer not null, StudentSource varchar(6) null, Grade tinyint null);

Create Table TestScore(ID integer not null primary key autoincrement, StudentID integer not null, Height decimal(5,1) null,
  Weight decimal(5,1) null, Lung smallint null, M50 decimal(4,1) null, Jump decimal(5,2) null, QianQu decimal(4,1) null,
  M8001K decimal(4,2) null, OneMinute tinyint null, LeftEye decimal(2,1) null, RightEye decimal(2,1) null,
  LeftEyeQ smallint null, RightEyeQ smallint null, LeftEyeC smallint null, RightEyeC smallint null,
  ModifyCount integer not null default 0);

Create Table Nation(Code integer not null primary key, Nation nvarchar(32) not null);
Create Table IDCodeCity(Code varchar(6) not null primary key, City nvarchar(64) not null);

-- 评分标准:Lung(毫升) M1000(1000米/800米,分.秒) M50(秒) Jump(米) BodyUp(引体向上/一分钟仰卧起坐) QianQu(厘米); Sex 1男 0女
Create Table Standard(StudentGrade tinyint not null, Sex tinyint not null, Score tinyint not null, Grade nvarchar(8) not null,
  Lung smallint not null, M1000 decimal(4,2) not null, M50 decimal(4,1) not null, Jump decimal(4,2) not null,
  BodyUp tinyint not null, QianQu decimal(4,1) not null);
Create Table BMIStandard(Sex tinyint not null, Score tinyint not null, BeginWeight decimal(4,1) not null, EndWeight decimal(4,1) not null);
-- 加分标准:AdditionType 1、2为41-42、43-44年级的长跑,3、4为其引体向上/仰卧起坐
Create Table Addition(AdditionType tinyint not null, Sex tinyint not null, Score tinyint not null, TestResult decimal(4,2) not null);

Create Table gridcolumns(GradeLevel tinyint not null, FieldName varchar(64) not null, ColumnName nvarchar(64) not null,
  ColumnWidth smallint not null, Frozen tinyint not null default 0, ColumnIndex integer not null);
Insert Into gridcolumns(GradeLevel,FieldName,ColumnName,ColumnWidth,Frozen,ColumnIndex) Values
(16,'Code','学号',110,1,1),(16,'RealName','姓名',80,1,2),(16,'Sex','性别',50,0,3),(16,'ClassName','班级',120,0,4),
(16,'Height','身高',60,0,5),(16,'Weight','体重',60,0,6),(16,'Lung','肺活量',70,0,7),(16,'M50','50米跑',70,0,8),
(16,'Jump','立定跳远',80,0,9),(16,'QianQu','坐位体前屈',90,0,10),(16,'M8001K','800米/1000米跑',120,0,11),
(16,'OneMinute','仰卧起坐/引体向上',140,0,12),(16,'LeftEye','左眼视力',80,0,13),(16,'RightEye','右眼视力',80,0,14),
(16,'Score','总分',60,0,15),(16,'ScoreGrade','等级',60,0,16);
Insert Into gridcolumns(GradeLevel,FieldName,ColumnName,ColumnWidth,Frozen,ColumnIndex)
  Select g.Grade,FieldName,ColumnName,ColumnWidth,Frozen,ColumnIndex From gridcolumns,
  (Select 41 As Grade Union Select 42 Union Select 43 Union Select 44) g Where GradeLevel=16;

Insert Into BMIStandard(Sex,Score,BeginWeight,EndWeight) Values
(1,100,17.9,23.9),(1,80,0,17.8),(1,80,24.0,27.9),(1,60,28.0,99),
(0,100,17.2,23.9),(0,80,0,17.1),(0,80,24.0,27.9),(0,60,28.0,99);
Insert Into Standard(StudentGrade,Sex,Score,Grade,Lung,M1000,M50,Jump,BodyUp,QianQu) Values
(41,1,100,'优秀',5040,3.17,6.7,2.73,19,24.9),
(41,1,95,'优秀',4920,3.22,6.8,2.68,18,23.1),
(41,1,90,'优秀',4800,3.27,6.9,2.63,17,21.3),
(41,1,85,'良好',4550,3.34,7.0,2.56,16,19.5),
(41,1,80,'良好',4300,3.42,7.1,2.48,15,17.7),
(41,1,78,'及格',4180,3.47,7.3,2.44,15,16.3),
(41,1,76,'及格',4060,3.52,7.5,2.40,14,14.9),
(41,1,74,'及格',3940,3.57,7.7,2.36,14,13.5),
(41,1,72,'及格',3820,4.02,7.9,2.32,13,12.1),
(41,1,70,'及格',3700,4.07,8.1,2.28,13,10.7),
(41,1,68,'及格',3580,4.12,8.3,2.24,12,9.3),
(41,1,66,'及格',3460,4.17,8.5,2.20,12,7.9),
(41,1,64,'及格',3340,4.22,8.7,2.16,11,6.5),
(41,1,62,'及格',3220,4.27,8.9,2.12,11,5.1),
(41,1,60,'及格',3100,4.32,9.1,2.08,10,3.7),
(41,1,50,'不及格',2940,4.52,9.3,2.03,9,2.7),
(41,1,40,'不及格',2780,5.12,9.5,1.98,8,1.7),
(41,1,30,'不及格',2620,5.32,9.7,1.93,7,0.7),
(41,1,20,'不及格',2460,5.52,9.9,1.88,6,-0.3),
(41,1,10,'不及格',2300,6.12,10.1,1.83,5,-1.3);
Insert Into Standard(StudentGrade,Sex,Score,Grade,Lung,M1000,M50,Jump,BodyUp,QianQu) Values
(43,1,100,'优秀',5140,3.15,6.6,2.75,20,25.1),
(43,1,95,'优秀',5020,3.20,6.7,2.70,19,23.3),
(43,1,90,'优秀',4900,3.25,6.8,2.65,18,21.5),
(43,1,85,'良好',4650,3.32,6.9,2.58,17,19.9),
(43,1,80,'良好',4400,3.40,7.0,2.50,16,18.2),
(43,1,78,'及格',4280,3.45,7.2,2.46,16,16.8),
(43,1,76,'及格',4160,3.50,7.4,2.42,15,15.4),
(43,1,74,'及格',4040,3.55,7.6,2.38,15,14.0),
(43,1,72,'及格',3920,4.00,7.8,2.34,14,12.6),
(43,1,70,'及格',3800,4.05,8.0,2.30,14,11.2),
(43,1,68,'及格',3680,4.10,8.2,2.26,13,9.8),
(43,1,66,'及格',3560,4.15,8.4,2.22,13,8.4),
(43,1,64,'及格',3440,4.20,8.6,2.18,12,7.0),
(43,1,62,'及格',3320,4.25,8.8,2.14,12,5.6),
(43,1,60,'及格',3200,4.30,9.0,2.10,11,4.2),
(43,1,50,'不及格',3030,4.50,9.2,2.05,10,3.2),
(43,1,40,'不及格',2860,5.10,9.4,2.00,9,2.2),
(43,1,30,'不及格',2690,5.30,9.6,1.95,8,1.2),
(43,1,20,'不及格',2520,5.50,9.8,1.90,7,0.2),
(43,1,10,'不及格',2350,6.10,10.0,1.85,6,-0.8);
Insert Into Standard(StudentGrade,Sex,Score,Grade,Lung,M1000,M50,Jump,BodyUp,QianQu) Values
(41,0,100,'优秀',3400,3.18,7.5,2.07,56,25.8),
(41,0,95,'优秀',3350,3.24,7.6,2.01,54,24.0),
(41,0,90,'优秀',3300,3.30,7.7,1.95,52,22.2),
(41,0,85,'良好',3150,3.37,8.0,1.88,49,20.6),
(41,0,80,'良好',3000,3.44,8.3,1.81,46,19.0),
(41,0,78,'及格',2900,3.49,8.5,1.78,44,17.7),
(41,0,76,'及格',2800,3.54,8.7,1.75,42,16.4),
(41,0,74,'及格',2700,3.59,8.9,1.72,40,15.1),
(41,0,72,'及格',2600,4.04,9.1,1.69,38,13.8),
(41,0,70,'及格',2500,4.09,9.3,1.66,36,12.5),
(41,0,68,'及格',2400,4.14,9.5,1.63,34,11.2),
(41,0,66,'及格',2300,4.19,9.7,1.60,32,9.9),
(41,0,64,'及格',2200,4.24,9.9,1.57,30,8.6),
(41,0,62,'及格',2100,4.29,10.1,1.54,28,7.3),
(41,0,60,'及格',2000,4.34,10.3,1.51,26,6.0),
(41,0,50,'不及格',1960,4.44,10.5,1.46,24,5.2),
(41,0,40,'不及格',1920,4.54,10.7,1.41,22,4.4),
(41,0,30,'不及格',1880,5.04,10.9,1.36,20,3.6),
(41,0,20,'不及格',1840,5.14,11.1,1.31,18,2.8),
(41,0,10,'不及格',1800,5.24,11.3,1.26,16,2.0);
Insert Into Standard(StudentGrade,Sex,Score,Grade,Lung,M1000,M50,Jump,BodyUp,QianQu) Values
(43,0,100,'优秀',3450,3.16,7.4,2.08,57,26.3),
(43,0,95,'优秀',3400,3.22,7.5,2.02,55,24.4),
(43,0,90,'优秀',3350,3.28,7.6,1.96,53,22.4),
(43,0,85,'良好',3200,3.35,7.9,1.89,50,21.0),
(43,0,80,'良好',3050,3.42,8.2,1.82,47,19.5),
(43,0,78,'及格',2950,3.47,8.4,1.79,45,18.2),
(43,0,76,'及格',2850,3.52,8.6,1.76,43,16.9),
(43,0,74,'及格',2750,3.57,8.8,1.73,41,15.6),
(43,0,72,'及格',2650,4.02,9.0,1.70,39,14.3),
(43,0,70,'及格',2550,4.07,9.2,1.67,37,13.0),
(43,0,68,'及格',2450,4.12,9.4,1.64,35,11.7),
(43,0,66,'及格',2350,4.17,9.6,1.61,33,10.4),
(43,0,64,'及格',2250,4.22,9.8,1.58,31,9.1),
(43,0,62,'及格',2150,4.27,10.0,1.55,29,7.8),
(43,0,60,'及格',2050,4.32,10.2,1.52,27,6.5),
(43,0,50,'不及格',2010,4.42,10.4,1.47,25,5.7),
(43,0,40,'不及格',1970,4.52,10.6,1.42,23,4.9),
(43,0,30,'不及格',1930,5.02,10.8,1.37,21,4.1),
(43,0,20,'不及格',1890,5.12,11.0,1.32,19,3.3),
(43,0,10,'不及格',1850,5.22,11.2,1.27,17,2.5);
-- 42、44年级的标准与41、43年级相同
Insert Into Standard(StudentGrade,Sex,Score,Grade,Lung,M1000,M50,Jump,BodyUp,QianQu)
  Select StudentGrade+1,Sex,Score,Grade,Lung,M1000,M50,Jump,BodyUp,QianQu From Standard Where StudentGrade In (41,43);
Insert Into Addition(AdditionType,Sex,Score,TestResult) Values
(1,1,1,3.13),(1,1,2,3.09),(1,1,3,3.05),(1,1,4,3.01),(1,1,5,2.57),(1,1,6,2.54),(1,1,7,2.51),(1,1,8,2.48),(1,1,9,2.45),(1,1,10,2.42),
(2,1,1,3.11),(2,1,2,3.07),(2,1,3,3.03),(2,1,4,2.59),(2,1,5,2.55),(2,1,6,2.52),(2,1,7,2.49),(2,1,8,2.46),(2,1,9,2.43),(2,1,10,2.40),
(1,0,1,3.13),(1,0,2,3.08),(1,0,3,3.03),(1,0,4,2.58),(1,0,5,2.53),(1,0,6,2.48),(1,0,7,2.43),(1,0,8,2.38),(1,0,9,2.33),(1,0,10,2.28),
(2,0,1,3.11),(2,0,2,3.06),(2,0,3,3.01),(2,0,4,2.56),(2,0,5,2.51),(2,0,6,2.46),(2,0,7,2.41),(2,0,8,2.36),(2,0,9,2.31),(2,0,10,2.26),
(3,1,1,20),(3,1,2,21),(3,1,3,22),(3,1,4,23),(3,1,5,24),(3,1,6,25),(3,1,7,26),(3,1,8,27),(3,1,9,28),(3,1,10,29),
(4,1,1,21),(4,1,2,22),(4,1,3,23),(4,1,4,24),(4,1,5,25),(4,1,6,26),(4,1,7,27),(4,1,8,28),(4,1,9,29),(4,1,10,30),
(3,0,1,58),(3,0,2,60),(3,0,3,62),(3,0,4,64),(3,0,5,66),(3,0,6,68),(3,0,7,69),(3,0,8,70),(3,0,9,71),(3,0,10,72),
(4,0,1,59),(4,0,2,61),(4,0,3,63),(4,0,4,65),(4,0,5,67),(4,0,6,69),(4,0,7,70),(4,0,8,71),(4,0,9,72),(4,0,10,73);
Insert Into Nation(Code,Nation) Values (1,'汉族'),(2,'蒙古族'),(3,'回族'),(4,'藏族'),(5,'维吾尔族'),(6,'苗族'),(7,'彝族'),(8,'壮族'),(9,'布依族'),(10,'朝鲜族'),(11,'满族'),(12,'侗族'),(13,'瑶族'),(14,'白族'),(15,'土家族'),(16,'哈尼族'),(17,'哈萨克族'),(18,'傣族'),(19,'黎族'),(20,'傈僳族'),(21,'佤族'),(22,'畲族'),(23,'高山族'),(24,'拉祜族'),(25,'水族'),(26,'东乡族'),(27,'纳西族'),(28,'景颇族'),(29,'柯尔克孜族'),(30,'土族'),(31,'达斡尔族'),(32,'仫佬族'),(33,'羌族'),(34,'布朗族'),(35,'撒拉族'),(36,'毛南族'),(37,'仡佬族'),(38,'锡伯族'),(39,'阿昌族'),(40,'普米族'),(41,'塔吉克族'),(42,'怒族'),(43,'乌孜别克族'),(44,'俄罗斯族'),(45,'鄂温克族'),(46,'德昂族'),(47,'保安族'),(48,'裕固族'),(49,'京族'),(50,'塔塔尔族'),(51,'独龙族'),(52,'鄂伦春族'),(53,'赫哲族'),(54,'门巴族'),(55,'珞巴族'),(56,'基诺族'),(57,'其他'),(58,'外国血统中国籍人士');
Insert Into IDCodeCity(Code,City) Values ('110100','北京市'),('120100','天津市'),('130100','石家庄市'),('140100','太原市'),('150100','呼和浩特市'),('210100','沈阳市'),('220100','长春市'),('230100','哈尔滨市'),('310100','上海市'),('320100','南京市'),('330100','杭州市'),('340100','合肥市'),('350100','福州市'),('360100','南昌市'),('370100','济南市'),('410100','郑州市'),('420100','武汉市'),('430100','长沙市'),('440100','广州市'),('440300','深圳市'),('450100','南宁市'),('460100','海口市'),('500100','重庆市'),('510100','成都市'),('520100','贵阳市'),('530100','昆明市'),('540100','拉萨市'),('610100','西安市'),('620100','兰州市'),('630100','西宁市'),('640100','银川市'),('650100','乌鲁木齐市');

-- 每个学生一行;总分按Calculator的规则计算:各项按标准查分,加权后加上长跑和引体向上/仰卧起坐的加分
Create View View_SchoolTotal As
Select v.*, Case When v.Score Is Null Then Null When v.Score>=90 Then '优秀' When v.Score>=80 Then '良好'
  When v.Score>=60 Then '及格' Else '不及格' End As ScoreGrade
From (Select s.Grade, c.Code As ClassCode, c.ClassName, s.Code, n.Code As NationCode, s.RealName, s.Sex, s.Birthday,
  s.StudentSource, s.IDCode, s.Hometown, t.Height, t.Weight, t.Lung, t.M50, t.Jump, t.QianQu,
  Case When s.Sex='男' Then Null Else t.M8001K End As M800, Case When s.Sex='男' Then t.M8001K End As M1000,
  Case When s.Sex='男' Then Null Else t.OneMinute End As YWQZ, Case When s.Sex='男' Then t.OneMinute End As YTXS,
  t.LeftEye, t.RightEye, t.LeftEyeQ, t.RightEyeQ, t.LeftEyeC, t.RightEyeC, s.ClassID, c.ParentCode,
  Case When t.ID Is Null Then Null Else round(
    0.15*ifnull((Select max(Score) From BMIStandard b Where b.Sex=(s.Sex='男')
      And t.Weight/((t.Height/100.0)*(t.Height/100.0)) Between b.BeginWeight And b.EndWeight),0)
    +0.15*ifnull((Select max(Score) From Standard d Where d.StudentGrade=s.Grade And d.Sex=(s.Sex='男') And d.Lung<=t.Lung),0)
    +0.20*ifnull((Select max(Score) From Standard d Where d.StudentGrade=s.Grade And d.Sex=(s.Sex='男') And d.M50>=t.M50),0)
    +0.10*ifnull((Select max(Score) From Standard d Where d.StudentGrade=s.Grade And d.Sex=(s.Sex='男') And d.Jump<=t.Jump),0)
    +0.10*ifnull((Select max(Score) From Standard d Where d.StudentGrade=s.Grade And d.Sex=(s.Sex='男') And d.QianQu<=t.QianQu),0)
    +0.20*ifnull((Select max(Score) From Standard d Where d.StudentGrade=s.Grade And d.Sex=(s.Sex='男') And d.M1000>=t.M8001K),0)
    +0.10*ifnull((Select max(Score) From Standard d Where d.StudentGrade=s.Grade And d.Sex=(s.Sex='男') And d.BodyUp<=t.OneMinute),0)
    +Case When t.M8001K<(Select M1000 From Standard d Where d.StudentGrade=s.Grade And d.Sex=(s.Sex='男') And d.Score=100)
      Then ifnull((Select max(Score) From Addition a Where a.AdditionType=(Case When s.Grade<43 Then 1 Else 2 End)
        And a.Sex=(s.Sex='男') And a.TestResult>=t.M8001K),0) Else 0 End
    +Case When t.OneMinute>(Select BodyUp From Standard d Where d.StudentGrade=s.Grade And d.Sex=(s.Sex='男') And d.Score=100)
      Then ifnull((Select max(Score) From Addition a Where a.AdditionType=(Case When s.Grade<43 Then 3 Else 4 End)
        And a.Sex=(s.Sex='男') And a.TestResult<=t.OneMinute),0) Else 0 End,1) End As Score
  From Student s Left Join SchoolClass c On c.ID=s.ClassID Left Join Nation n On n.Nation=s.Nation
  Left Join TestScore t On t.StudentID=s.ID) v;

Create View View_ReportScore As Select * From View_SchoolTotal;
Create View View_StudentForExport As
Select ClassCode,ClassName,Code,NationCode,RealName,Sex,Birthday,StudentSource,IDCode,Hometown From View_SchoolTotal;

-- 主窗口表格的数据
Create View view_testscore As
Select Code,RealName,Sex,ClassName,Height,Weight,Lung,M50,Jump,QianQu,ifnull(M1000,M800) As M8001K,
  ifnull(YTXS,YWQZ) As OneMinute,LeftEye,RightEye,Score,ScoreGrade,ParentCode As parentcode,Grade As gradeval,ClassID As classid
From View_SchoolTotal;
