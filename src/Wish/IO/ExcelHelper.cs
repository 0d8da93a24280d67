/*
 * Reads configuration sections that list the columns an imported Excel sheet must or may contain
 * and how an export should lay out its columns, and runs the import checks against them.
 * ExcelCheckStorage opens the workbook and treats the first row of the first sheet as the header
 * row. It first compares the header cells with the configured columns, then checks each data row's
 * cells against the configured types. Finally it copies every row into a new SQLite table and runs
 * the check routine named by CheckStoreProcedure. Every failure ends as an HTML message in
 * LastError. CheckStoreProcedure and TempTablePrefix must be set before CheckExcel; CheckScore
 * also needs CheckCollection. TempTable holds the table name only after a run that passed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NPOI.HSSF.UserModel;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System.Data;
using System.Data.SQLite;
using System.Xml;
using System.Configuration;
using System.Collections.Specialized;
using System.Web.UI.HtmlControls;
using System.Web;
using System.Web.UI;
using NPOI.XSSF.UserModel;
using Wish.Utility;

namespace Wish.IO
{
    #region 有效性检查,无效时中止导入工作
    /// <summary>
    /// 导入Excel中的列项检查
    /// </summary>
    public class ExcelCheckItemCollection : System.Collections.Specialized.NameObjectCollectionBase
    {
        /// <summary>
        /// Keys are the group element names from the checkItems section. NameObjectCollectionBase
        /// compares keys without regard to case by default, so a SettingKey passed to CheckExcel
        /// matches its group whatever its case.
        /// </summary>
        public void Add(string pColumn, ExcelCheckItems pItems)
        {
            base.BaseAdd(pColumn, pItems);
        }
        public void Clear()
        {
            base.BaseClear();
        }
        /// <summary>
        /// Index order is the order in which groups were added, which is their order in the config
        /// section.
        /// </summary>
        public ExcelCheckItems this[int index]
        {
            get { return (ExcelCheckItems)base.BaseGet(index); }
        }
        /// <summary>
        /// Returns null when no group has this name; CheckExcel relies on that null to report a
        /// missing setting.
        /// </summary>
        public ExcelCheckItems this[string name]
        {
            get { return (ExcelCheckItems)base.BaseGet(name); }
        }
    }
    /// <summary>
    /// 某一个数据库表的Excel导入列项检查
    /// </summary>
    public class ExcelCheckItems : System.Collections.Specialized.NameObjectCollectionBase
    {
        /// <summary>
        /// Keys are column header names, added in config order; CheckDataInvaldate walks items by
        /// position and pairs each position with a sheet column.
        /// </summary>
        public void Add(string pColumn, ExcelCheckItem pItem)
        {
            base.BaseAdd(pColumn, pItem);
        }
        public void Clear()
        {
            base.BaseClear();
        }
        /// <summary>
        /// Positional access pairs with Keys[i] in the callers, so the item and its column name
        /// come from the same entry.
        /// </summary>
        public ExcelCheckItem this[int index]
        {
            get { return (ExcelCheckItem)base.BaseGet(index); }
        }
        public ExcelCheckItem this[string name]
        {
            get { return (ExcelCheckItem)base.BaseGet(name); }
        }
    }
    /// <summary>
    /// 一个Excel列的写入项检查
    /// </summary>
    public class ExcelCheckItem
    {
        /// <summary>
        /// 是否是必须的
        /// </summary>
        public bool Require { get; set; }
        /// <summary>
        /// Keeps the enum's default value when the config has no datatype attribute, because
        /// ParseDataType is called only when that attribute exists.
        /// </summary>
        private ExcelColumnDataType _DataType;
        /// <summary>
        /// 指示Excel的列必须是什么数据类型
        /// </summary>
        public ExcelColumnDataType DataType { get { return this._DataType; } }
        /// <summary>
        /// 根据数据类型名称取得强类型数据枚举
        /// </summary>
        /// <param name="pTypeName"></param>
        public void ParseDataType(string pTypeName)
        {
            // A missing or empty type name is treated as free text rather than rejected.
            if (string.IsNullOrEmpty(pTypeName))
            {
                this._DataType = ExcelColumnDataType.String;
                return;
            }
            // Matching is on the lower-cased name, so "Float", "FLOAT" and "float" all map to
            // Single.
            switch (pTypeName.ToLower())
            {
                case "int":
                case "integer":
                    this._DataType = ExcelColumnDataType.Integer;
                    return;
                case "str":
                case "string":
                    this._DataType = ExcelColumnDataType.String;
                    return;
                case "numeric":
                case "float":
                case "single":
                    this._DataType = ExcelColumnDataType.Single;
                    return;
                case "date":
                    this._DataType = ExcelColumnDataType.Date;
                    return;
                case "time":
                    this._DataType = ExcelColumnDataType.Time;
                    return;
                case "datetime":
                    this._DataType = ExcelColumnDataType.DateTime;
                    return;
                default:
                    // Any other name throws, and the exception leaves the config section handler,
                    // so the section as a whole fails to load.
                    throw new Exception(string.Format("未知的数据类型:{0}", pTypeName));
            }
        }
    }
    /// <summary>
    /// 根据配置,读取Excel检查项CheckItem节中的配置项
    /// </summary>
    public class ExcelCheckItemConfig : IConfigurationSectionHandler
    {
        /// <summary>
        /// 处理xml配置
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="configContext"></param>
        /// <param name="section"></param>
        /// <returns></returns>
        public object Create(object parent, object configContext, XmlNode section)
        {
            //检查导入设置的accesstable,返回结果为此数据库表的导入配置
            ExcelCheckItemCollection cCollect = new ExcelCheckItemCollection();
            //循环组中所有的节点
            foreach (XmlNode subE in section.ChildNodes)
            {
                // The child element's own tag name becomes the group key that CheckExcel later
                // looks up with its SettingKey argument.
                string sGroupName = subE.Name;
                ExcelCheckItems cItems = new ExcelCheckItems();
                // Only child elements named column are read; any other children of the group are
                // ignored.
                XmlNodeList lstCols = subE.SelectNodes("column");
                foreach (XmlNode subcol in lstCols)
                {
                    ExcelCheckItem cItem = new ExcelCheckItem();
                    XmlAttribute attrib = subcol.Attributes["name"];
                    if (null == attrib)
                    {
                        // A column without a name attribute aborts loading of the whole section
                        // instead of being skipped.
                        throw new Exception("checkItem column项缺少name属性");
                    }
                    string sColumnName = attrib.Value;
                    attrib = subcol.Attributes["require"];
                    if (null != attrib)
                    {
                        // bool.Parse accepts only true or false, in any case; any other text
                        // throws and fails the section. When the attribute is absent, Require
                        // stays false.
                        cItem.Require = bool.Parse(attrib.Value);
                    }
                    attrib = subcol.Attributes["datatype"];
                    if (null != attrib)
                    {
                        cItem.ParseDataType(attrib.Value);
                    }
                    // Items are keyed by the name attribute and kept in document order.
                    cItems.Add(sColumnName, cItem);
                }
                cCollect.Add(sGroupName, cItems);
            }
            return cCollect;
        }
    }
    #endregion

    #region Excel数据存储
    /// <summary>
    /// Excel导入数据的检查与存储
    /// </summary>
    public class ExcelCheckStorage
    {
        #region 事件声明

        /// <summary>
        /// Raised with a step value and the sheet's LastRowNum as the total, before reading the
        /// sheet, before writing to the table and before the score check.
        /// </summary>
        public event ImportStepHandler OnImportStep;

        /// <summary>
        /// Raised with the current zero-based row index on every tenth row, then once more with
        /// LastRowNum when a pass ends.
        /// </summary>
        public event ImportProgress OnImportProgress;

        #endregion

        #region 构造函数和处理Excel的方法
        /// <summary>
        /// Path of the uploaded workbook. It is read by CheckExcel and is the file DeleteFile
        /// targets.
        /// </summary>
        private string _ExcelFile = string.Empty;
        /// <summary>
        /// Holds the last failure as HTML or plain text. The checks overwrite it but never clear
        /// it, so it is only meaningful after a false return.
        /// </summary>
        private string _LastError = string.Empty;
        /// <summary>
        /// Prefix of the SQLite table name. For example, the default prefix gives names shaped like
        /// [_imp_tmp_&lt;32 hex digits&gt;].
        /// </summary>
        private string _TempTablePrefix = "_imp_tmp";
        /// <summary>
        /// Selects which Procedure method CheckExcelInDB calls. It is matched exactly and with
        /// case, against CheckClass, CheckStudent and CheckScore.
        /// </summary>
        private string _CheckStoreProcedure = string.Empty;
        /// <summary>
        /// Assigned only when the database check returns 0, so it stays empty after any failure.
        /// </summary>
        private string _TempTable = string.Empty;
        private string _DBCheckTagInfo = string.Empty;
        /// <summary>
        /// Handed to Procedure only on the CheckScore path.
        /// </summary>
        private InputCheckCollection _CheckCollection;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pExcelFile"></param>
        public ExcelCheckStorage(string pExcelFile)
        {
            // Only the path is stored; the file is not opened until CheckExcel runs.
            this._ExcelFile = pExcelFile;
        }
        /// <summary>
        /// 最后出错信息
        /// </summary>
        public string LastError
        {
            get { return this._LastError; }
        }
        /// <summary>
        /// 临时表前缀
        /// </summary>
        public string TempTablePrefix
        {
            get { return this._TempTablePrefix; }
            set { this._TempTablePrefix = value; }
        }
        /// <summary>
        /// 检查:存储过程
        /// </summary>
        public string CheckStoreProcedure
        {
            get { return this._CheckStoreProcedure; }
            set { this._CheckStoreProcedure = value; }
        }
        /// <summary>
        /// 返回系统实际所使用的临时表名
        /// </summary>
        public string TempTable
        {
            get { return this._TempTable; }
        }
        /// <summary>
        /// 返回缓存辅助信息
        /// </summary>
        public string DBCheckTagInfo
        {
            get { return this._DBCheckTagInfo; }
        }
        /// <summary>
        /// 检查基本信息
        /// </summary>
        public InputCheckCollection CheckCollection
        {
            get { return this._CheckCollection; }
            set { this._CheckCollection = value; }
        }

        #region 检查Excel文件的有效性
        /// <summary>
        /// 检查Excel文件的有效性,并存储
        /// </summary>
        /// <param name="SettingKey">检查键,在配置文件中查找对应的资料写入设置</param>
        /// <returns></returns>
        public bool CheckExcel(string SettingKey)
        {
            //读取配置,设置需要检查的资料
            ExcelCheckItemCollection cCollect = (ExcelCheckItemCollection)ConfigurationManager.GetSection("excelCheckGroup/checkItems");
            // The section is built by ExcelCheckItemConfig, and the indexer gives null for an
            // unknown key.
            ExcelCheckItems cItems = cCollect[SettingKey];
            if (null == cItems)
            {
                this._LastError = "在配置文件中未设置Excel检查" + SettingKey + "节点";
                return false;
            }
            // Both settings are checked before the file is opened, so a misconfigured caller fails
            // without touching the workbook.
            if (string.IsNullOrEmpty(this._CheckStoreProcedure))
            {
                this._LastError = "未设置数据检查存储过程名称";
                return false;
            }
            if (string.IsNullOrEmpty(this._TempTablePrefix))
            {
                this._LastError = "未设置临时表前缀";
                return false;
            }
            //打开Excel工作表
            IWorkbook workbook = null;
            try
            {
                // The extension alone picks the format: .xlsx in any case uses XSSF, and every
                // other name is read as an older binary workbook with HSSF.
                if (this._ExcelFile.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase))
                {
                    // The workbook is built inside the using block, so the file handle is released
                    // before any checking starts.
                    using (FileStream x = new FileStream(this._ExcelFile, FileMode.Open))
                        workbook = new XSSFWorkbook(x);
                }
                else
                {
                    using (FileStream x = new FileStream(this._ExcelFile, FileMode.Open))
                        workbook = new HSSFWorkbook(x);
                }
            }
            catch (Exception E)
            {
                this._LastError = string.Format("打开Excel文件失败:{0}({1})", E.Message, this._ExcelFile);
                return false;
            }
            //取得第一个Sheet
            ISheet fSheet = null;
            try
            {
                // GetSheetAt throws when the workbook has no sheets, and that exception is turned
                // into the message below.
                fSheet = workbook.GetSheetAt(0);
            }
            catch (Exception E)
            {
                this._LastError = string.Format("Excel中不包含任何有效的Sheet:{0}", E.Message);
                return false;
            }

            //检查Excel中是否设置有必选的列
            List<string> lstRequire = new List<string>();
            // The first physical row is the header row. GetRow returns null when the sheet has no
            // rows at all.
            IRow rColumnName = fSheet.GetRow(fSheet.FirstRowNum);
            if (null == rColumnName)
            {
                this._LastError = "<span style='color:#ff0000';>上传的Excel中没有任何可供导入的数据</span>";
                return false;
            }
            // First pass: each column marked as required must appear in the header row under a
            // case-insensitive match.
            for (int i = 0; i < cItems.Count; i++)
            {
                bool bColFind = false;
                string colName = cItems.Keys[i];
                if (cItems[i].Require)
                {
                    // LastCellNum is one past the last cell, so the loop stops before it. Blank or
                    // non-text header cells met while searching are reported by their one-based
                    // number; for example j = 3 gives column 4.
                    for (int j = rColumnName.FirstCellNum; j < rColumnName.LastCellNum; j++)
                    {
                        object v = this.ReadCellValue(rColumnName.GetCell(j));
                        if (null == v || v.GetType() != typeof(string))
                        {
                            lstRequire.Add(string.Format("第{0}列无效", j + 1));
                            continue;
                        }
                        if (v.ToString().Equals(colName, StringComparison.OrdinalIgnoreCase))
                        {
                            bColFind = true;
                            break;
                        }
                    }
                    // The column name itself is listed when no header cell matched it.
                    if (false == bColFind)
                    {
                        lstRequire.Add(colName);
                    }
                }
            }
            //检查Excel中是否包含不正确的列
            for (int ci = rColumnName.FirstCellNum; ci < rColumnName.LastCellNum; ci++)
            {
                object v = ReadCellValue(rColumnName.GetCell(ci));
                if (null == v) continue;
                if (v.GetType() == typeof(string))
                {
                    bool bCheckValid = false;
                    //取得对应名称的Excel项
                    for (int ck = 0; ck < cItems.Count; ck++)
                    {
                        if (cItems.Keys[ck].Equals(v.ToString(), StringComparison.OrdinalIgnoreCase))
                        {
                            bCheckValid = true;
                            break;
                        }
                    }
                    if (false == bCheckValid)
                    {
                        lstRequire.Add(string.Format("当前Excel中的列【{0}】无效", v.ToString()));
                    }
                }
            }

            //如果任何一项检查失败则失败
            if (lstRequire.Count > 0)
            {
                string sError = string.Join(",", lstRequire.ToArray());//使用英文逗号是为了避免名称中有逗号的问题
                StringBuilder sbError = new StringBuilder();

                // Every problem gathered by both passes is shown in one HTML list. The sheet name
                // and each entry are HTML-encoded because they come from the uploaded file.
                sbError.AppendFormat("<p>在Excel的{0}中未发现导入所需的如下列:</p>", HttpUtility.HtmlEncode(fSheet.SheetName));
                sbError.AppendLine("<ul>");
                foreach (string s in lstRequire)
                {
                    sbError.AppendFormat("<li style='line-height:1.5;'><span>{0}<span></li>", HttpUtility.HtmlEncode(s));
                }
                sbError.AppendLine("</ul>");
                sbError.AppendLine("<p style='color:#ff0000;font-weight:bold;'>这可能是由于你使用的导入模板不正确所造成，请确认导入文件是否正确按照模板填写。</p>");
                this._LastError = sbError.ToString();
                return false;
            }

            //检查文件数据正确性
            //必选项检查，数据类型检查
            if (!CheckDataInvaldate(cItems, fSheet))
            {
                // CheckDataInvaldate sets LastError itself, so the failure is only passed on here.
                return false;
            }

            //检查是否满足数据库检查
            if (!CheckExcelInDB(cItems, fSheet))
            {
                // CheckExcelInDB also records its own error, and it drops the table on the check
                // path.
                return false;
            }


            return true;
        }

        /// <summary>
        /// 使用存储过程检查EXCEL数据的有效性
        /// </summary>
        /// <returns></returns>
        private bool CheckExcelInDB(ExcelCheckItems mItems, ISheet mSheet)
        {
            //生成临时表名称
            string sTempTable = string.Format("[{0}_{1}]", this._TempTablePrefix, Guid.NewGuid().ToString("n"));
            // The GUID in "n" format is 32 hex digits, so each call creates a distinct table and
            // concurrent imports do not collide.
            StringBuilder x = new StringBuilder();


            //拼装临时表的SQL语句
            //检查是否本表数据中有重复的项目,有的话是不允许的
            x.AppendFormat("Create Table {0}(__ID integer not null primary key autoincrement ,__ExcelID int not null,", sTempTable);
            //拼装数据列
            IRow rColName = mSheet.GetRow(mSheet.FirstRowNum);
            // Adds one nvarchar(512) column per header cell, named with the header's text. A
            // missing cell gives an empty name, and a numeric header gives its number as text.
            // __ExcelID keeps the sheet row, and __Errors is left for the check routine to fill.
            for (int colIndex = rColName.FirstCellNum; colIndex < rColName.LastCellNum; colIndex++)
            {
                ICell cCell = rColName.GetCell(colIndex);
                x.AppendFormat("{0} {1} null,", QuoteIdentifier(Convert.ToString(ReadCellValue(cCell))), "nvarchar(512)");
            }
            // __Errors comes last, which is why each data column above is followed by a comma and
            // this column is not.
            x.Append("__Errors nvarchar(2000) null");
            x.Append(")");

            try
            {
                //创建数据库访问对象
                using (SQLiteAccess data = new SQLiteAccess())
                {
                    // The table is created outside the insert transaction, so it exists even if
                    // the inserts later fail.
                    data.ExecuteSql(x.ToString());

                    //将数据写入到临时表中
                    try
                    {
                        // The builder is emptied and reused for the insert statement, which lists
                        // the same header-derived column names in the same order.
                        x.Remove(0, x.Length);
                        x.AppendFormat("Insert Into {0}(__ExcelID,", sTempTable);
                        for (int i = rColName.FirstCellNum; i < rColName.LastCellNum; i++)
                        {
                            ICell cCell = rColName.GetCell(i);
                            x.AppendFormat("{0},", QuoteIdentifier(Convert.ToString(ReadCellValue(cCell))));
                        }
                        // Strips the trailing comma left by the loop before the column list is
                        // closed.
                        x.Remove(x.Length - 1, 1);
                        // Parameters are named after sheet column indexes, not positions. For
                        // example, if FirstCellNum is 1, the values are @P1, @P2 and so on, so
                        // they line up with rData.GetCell(ccol) below.
                        x.Append(") Values(@EXCEL,");
                        for (int ci = rColName.FirstCellNum; ci < rColName.LastCellNum; ci++)
                        {
                            x.AppendFormat("@P{0},", ci);
                        }
                        x.Remove(x.Length - 1, 1);
                        x.Append(")");

                        // All rows are inserted in one transaction with one reused command. If
                        // anything throws before Commit, disposing the transaction rolls back, so
                        // no rows are written.
                        using (SQLiteTransaction st = data.Connection.BeginTransaction())
                        {
                            using (SQLiteCommand command = data.CreateTextCommand(x.ToString()))
                            {
                                command.Transaction = st;
                                //生成参数
                                command.Parameters.Add("@EXCEL", DbType.Int32);
                                for (int ci = rColName.FirstCellNum; ci < rColName.LastCellNum; ci++)
                                {
                                    // The size matches the nvarchar(512) columns of the table.
                                    command.Parameters.Add(string.Format("@P{0}", ci), DbType.String, 512);
                                }

                                // 一次性提交所有语句
                                // 提交中报告进度
                                this.OnImportStep?.Invoke(ImportStepEnum.WriteToTemp, mSheet.LastRowNum);
                                // Data starts one row below the header, and LastRowNum is
                                // inclusive. For example, FirstRowNum 0 and LastRowNum 5 insert
                                // rows 1 to 5.
                                for (int irow = mSheet.FirstRowNum + 1; irow <= mSheet.LastRowNum; irow++)
                                {
                                    // __ExcelID holds the zero-based sheet row. The error listing
                                    // later adds 1 to show the row number Excel displays.
                                    command.Parameters["@EXCEL"].Value = irow;
                                    IRow rData = mSheet.GetRow(irow);
                                    //处理进度报告
                                    if (irow % 10 == 0)
                                    {
                                        // Progress is reported by row index (10, 20, …) and before
                                        // missing rows are skipped, so the count keeps moving over
                                        // gaps.
                                        this.OnImportProgress?.Invoke(irow);
                                    }
                                    // Rows that do not exist in the sheet get no table row at all.
                                    if (null == rData)
                                    {
                                        continue;
                                    }
                                    for (int ccol = rColName.FirstCellNum; ccol < rColName.LastCellNum; ccol++)
                                    {
                                        ICell cData = rData.GetCell(ccol);
                                        object v = ReadCellValue(cData);
                                        // A null cell value becomes DBNull. Anything else is
                                        // stored as text, so 3.5 becomes "3.5" and a date cell
                                        // becomes the string built by ReadCellValue.
                                        if (null == v)
                                        {
                                            command.Parameters[string.Format("@P{0}", ccol)].Value = DBNull.Value;
                                        }
                                        else
                                        {
                                            command.Parameters[string.Format("@P{0}", ccol)].Value = v.ToString();
                                        }
                                    }
                                    command.ExecuteNonQuery();
                                }
                                // A final report at LastRowNum marks the write as complete even
                                // when the last rows were not multiples of ten.
                                this.OnImportProgress?.Invoke(mSheet.LastRowNum);
                                st.Commit();
                            }
                        }
                    }
                    catch (Exception E)
                    {
                        // The message gets a prefix and goes up to the outer catch, which sets
                        // LastError and returns false.
                        throw new Exception("插入输入失败:" + E.Message);
                    }

                    //调用存储过程来检查本批次是否出错
                    //获取检查的存储过程：
                    try
                    {
                        // The command has no text yet; the chosen Procedure method receives it
                        // along with the table name.
                        using (SQLiteCommand command = data.CreateTextCommand())
                        {
                            // Starts at -1, so an unrecognised CheckStoreProcedure name falls into
                            // the error branch below.
                            int nResult = -1; //检查结果,-1为还未检查,此结果不会返回给用户
                            //将存储过程按照名称调用
                            Procedure p = new Procedure();
                            // += copies the handlers subscribed to this instance at this moment.
                            // Handlers added to it later are not raised by Procedure.
                            p.OnImportStep += this.OnImportStep;
                            p.OnImportProgress += this.OnImportProgress;
                            // Dispatch is by exact, case-sensitive name; the default branch runs
                            // no check.
                            switch (this._CheckStoreProcedure)
                            {
                                case "CheckClass":
                                    nResult = p.CheckClass(sTempTable, command);
                                    break;
                                case "CheckStudent":
                                    nResult = p.CheckStudent(sTempTable, command);
                                    break;
                                case "CheckScore":
                                    // Only the score check announces a CheckDatabase step here and
                                    // receives the input-check settings.
                                    this.OnImportStep?.Invoke(ImportStepEnum.CheckDatabase, mSheet.LastRowNum);
                                    p.CheckCollection = this._CheckCollection;
                                    nResult = p.CheckScore(sTempTable, command);
                                    break;
                                default:
                                        break;
                            }

                            // Any result other than 0 counts as a failure. Rows whose __Errors the
                            // check routine filled are listed; if none were filled, a generic
                            // message carrying the code is raised.
                            if (nResult != 0)
                            {
                                //处理错误
                                command.Parameters.Clear();
                                // The command is reset before being reused as a plain query, so
                                // leftover parameters or command type from the check routine do
                                // not carry over.
                                command.CommandType = CommandType.Text;
                                command.CommandText = string.Format("Select __ExcelID,__Errors From {0} Where __Errors is not null", sTempTable);
                                using (SQLiteDataReader result = command.ExecuteReader())
                                {
                                    if (result.HasRows)
                                    {
                                        //拼装错误信息
                                        HtmlTable tabErrors = new HtmlTable();
                                        tabErrors.CellPadding = 4;
                                        tabErrors.CellSpacing = 1;
                                        tabErrors.Width = "100%";
                                        tabErrors.BgColor = "#E0E0E0";
                                        tabErrors.Attributes.Add("class", "tab-error");
                                        //表头
                                        HtmlTableRow trHead = new HtmlTableRow();
                                        HtmlTableCell thIndex = new HtmlTableCell("th");
                                        thIndex.Width = "90";
                                        thIndex.InnerText = "Excel中的行";
                                        trHead.Cells.Add(thIndex);
                                        thIndex = new HtmlTableCell("th");
                                        thIndex.InnerText = "错误信息";
                                        trHead.Cells.Add(thIndex);
                                        tabErrors.Rows.Add(trHead);
                                        while (result.Read())
                                        {
                                            //行
                                            HtmlTableRow trData = new HtmlTableRow();
                                            HtmlTableCell tdData = new HtmlTableCell();
                                            // __ExcelID is zero-based, so 4 is shown as row 5.
                                            tdData.InnerText = string.Format("第{0}行", result.GetInt32(0) + 1);
                                            trData.Cells.Add(tdData);
                                            tdData = new HtmlTableCell();
                                            // Error text written by the check routine is
                                            // HTML-encoded inside the red span.
                                            tdData.InnerHtml = string.Format("<span style='color:red'>{0}</span>", HttpUtility.HtmlEncode(result.GetString(1)));
                                            trData.Cells.Add(tdData);
                                            tabErrors.Rows.Add(trData);
                                        }
                                        StringBuilder sbHtml = new StringBuilder();
                                        using (HtmlTextWriter W = new HtmlTextWriter(new StringWriter(sbHtml)))
                                        {
                                            tabErrors.RenderControl(W);
                                            W.Flush();
                                        }
                                        // The rendered table travels as the exception message. The
                                        // catch below stores it in LastError and drops the table.
                                        throw new Exception(string.Format("<div style='color:red;line-height:2.4;'>以下数据有错误，请检查后重新导入:</div>{0}", sbHtml.ToString()));
                                    }
                                    else
                                    {
                                        throw new Exception("<div style='color:red;line-height:2.4;'>保存导入数据发生了异常错误(代码:" + nResult + ")，请与系统管理员联系</div>");
                                    }
                                }
                            }
                            // The table is kept and exposed only when the check returned 0.
                            this._TempTable = sTempTable;
                        }
                    }
                    catch (Exception E)
                    {
                        // The outer catch overwrites this value with the prefixed message thrown
                        // below.
                        this._LastError = E.Message;
                        // Substring removes the surrounding brackets, because sqlite_master stores
                        // the bare name. The table is dropped only if it exists, so the cleanup
                        // cannot itself fail on a missing table.
                        if (int.Parse(data.ExecuteScalar("select count(*) from sqlite_master where type='table' and tbl_name=@TableName", new SQLiteParameter[] { new SQLiteParameter("@TableName", sTempTable.Substring(1, sTempTable.Length - 2)) }).ToString()) > 0)
                        {
                            data.ExecuteSql(string.Format("drop table {0}", sTempTable));
                        }
                        // The failure is rethrown so the outer catch turns it into a false return.
                        throw new Exception("检查发生错误:" + E.Message);
                    }
                }
                // Reached only when every row was inserted and the check returned 0.
                return true;
            }
            catch (Exception x1)
            {
                // Every failure in this method ends here, so callers see false and read LastError.
                this._LastError = x1.Message;
                return false;
            }
        }
        /// <summary>
        /// 检查EXCEL文件中的数据正确性
        /// </summary>
        /// <returns></returns>
        private bool CheckDataInvaldate(ExcelCheckItems mItems, ISheet mSheet)
        {
            //下面开始检查数据是否满足必选项限制和数据类型限制
            //由于错误可能较多,因此将每个错误记录在一个行列都相同的错误集合中,最后把不是空的.
            this.OnImportStep?.Invoke(ImportStepEnum.ReadExcel, mSheet.LastRowNum);
            // Errors from all rows and columns are collected rather than stopping at the first, so
            // the user sees every problem at once.
            List<ErrorRowInfo> Errors = new List<ErrorRowInfo>();
            // Counts rows that exist in the sheet, whether or not they have errors. It tells a
            // sheet with only a header apart from one that has data.
            int nValidRows = 0; //如果错误为0,证明没有任何可供导入的项目
            //检查项按列名找到Excel中的列,列的顺序可以与配置不同
            IRow rColName = mSheet.GetRow(mSheet.FirstRowNum);
            // Maps each config item's position to its sheet column, or -1 when no header matches.
            // For example, config [Name, Age] with Age in column 0 and Name in column 1 gives {1,
            // 0}.
            int[] colIndex = new int[mItems.Count];
            for (int c = 0; c < mItems.Count; c++)
            {
                colIndex[c] = -1;
                for (int j = rColName.FirstCellNum; j < rColName.LastCellNum; j++)
                {
                    object h = ReadCellValue(rColName.GetCell(j));
                    if (null != h && h.ToString().Equals(mItems.Keys[c], StringComparison.OrdinalIgnoreCase))
                    {
                        colIndex[c] = j;
                        break;
                    }
                }
            }
            // Same row range as the database insert, so row indexes in errors and in __ExcelID
            // agree.
            for (int i = mSheet.FirstRowNum + 1; i <= mSheet.LastRowNum; i++)
            {
                //处理进度报告
                if (i % 10 == 0)
                {
                    this.OnImportProgress?.Invoke(i);
                }
                IRow rData = mSheet.GetRow(i);
                if (null == rData)
                {
                    continue;
                }
                //并不是整个Excel有N行数据,就统计到其中的N行,因为可能其中的某几行是空白行
                nValidRows++;
                // Columns are checked in config order, not sheet order.
                for (int c = 0; c < mItems.Count; c++)
                {
                    // A configured column missing from the header reads as a null cell, so it only
                    // raises an error when it is required.
                    ICell cData = colIndex[c] < 0 ? null : rData.GetCell(colIndex[c]);
                    object v = ReadCellValue(cData);
                    // Null covers blank cells, missing cells, whitespace-only text and cell types
                    // ReadCellValue does not handle, such as formulas.
                    if (null == v)
                    {
                        if (mItems[c].Require)
                        {
                            ErrorRowInfo err = new ErrorRowInfo();
                            err.RowIndex = i;
                            err.ColumnName = mItems.Keys[c];
                            err.Error = "此列填写内容无法读取可能与整列数据类型不一致";
                            Errors.Add(err);
                        }
                        continue;
                    }

                    // Each case uses continue, so it moves straight on to the next column.
                    switch (mItems[c].DataType)
                    {
                        case ExcelColumnDataType.Integer:
                            // Numeric cells arrive as double, and 3.0 prints as "3", so it passes;
                            // 3.5 and date strings fail.
                            if (int.TryParse(v.ToString(), out _))
                            {
                                continue;
                            }
                            else
                            {
                                ErrorRowInfo err = new ErrorRowInfo();
                                err.RowIndex = i;
                                err.ColumnName = mItems.Keys[c];
                                err.Error = "此列填写内容应该为合法的整数";
                                Errors.Add(err);
                            }
                            continue;
                        case ExcelColumnDataType.Single:
                            // Non-empty text or numbers go to float.TryParse; the Require test
                            // applies only when the text is empty.
                            if (!string.IsNullOrEmpty(v.ToString()))
                            {
                                if (float.TryParse(v.ToString(), out _))
                                {
                                    continue;
                                }
                                else
                                {
                                    ErrorRowInfo err = new ErrorRowInfo();
                                    err.RowIndex = i;
                                    err.ColumnName = mItems.Keys[c];
                                    err.Error = "此列填写内容应该为合法的数字";
                                    Errors.Add(err);
                                }
                            }
                            else
                            {
                                if (mItems[c].Require)
                                {
                                    ErrorRowInfo err = new ErrorRowInfo();
                                    err.RowIndex = i;
                                    err.ColumnName = mItems.Keys[c];
                                    err.Error = "此列不允许为空";
                                    Errors.Add(err);
                                }
                            }
                            continue;
                        // A String column accepts any non-null value, including numbers and
                        // booleans, and only checks for emptiness.
                        case ExcelColumnDataType.String:
                            if (string.IsNullOrEmpty(v.ToString()))
                            {
                                if (mItems[c].Require)
                                {
                                    ErrorRowInfo err = new ErrorRowInfo();
                                    err.RowIndex = i;
                                    err.ColumnName = mItems.Keys[c];
                                    err.Error = "此列不允许为空";
                                    Errors.Add(err);
                                }
                            }
                            continue;
                        case ExcelColumnDataType.Date:
                        case ExcelColumnDataType.Time:
                        case ExcelColumnDataType.DateTime:
                            // The parsed value is discarded. Only success matters, so the three
                            // types share one test and differ only in the message shown.
                            DateTime d = DateTime.Now;
                            //DateTime.TryParse方法可以检查日期和时间类型
                            if (!DateTime.TryParse(v.ToString(), out d))
                            {
                                ErrorRowInfo err = new ErrorRowInfo();
                                err.RowIndex = i;
                                err.ColumnName = mItems.Keys[c];
                                switch (mItems[c].DataType)
                                {
                                    case ExcelColumnDataType.Date:
                                        err.Error = "此列填写内容应该为合法的日期,如:2015-06-03";
                                        break;
                                    case ExcelColumnDataType.Time:
                                        err.Error = "此列填写内容应该为合法的日期,如:13:15:28或13:15";
                                        break;
                                    case ExcelColumnDataType.DateTime:
                                        err.Error = "此列填写内容应该为合法的日期,如:2015-06-03 13:15:28或2015-06-03 13:15";
                                        break;
                                }
                                Errors.Add(err);
                            }
                            continue;
                        // Any other type value is accepted without a check.
                        default:
                            continue;
                    }
                }
            }
            // Closes the progress report at the sheet's last row.
            this.OnImportProgress?.Invoke(mSheet.LastRowNum);
            //是否校验通过的条件就是Errors中不能包含任何数据
            if (Errors.Count > 0)
            {
                // Every collected error is rendered into a single HTML table.
                this._LastError = string.Format("<div style='color:red;line-height:2.4;'>以下数据有错误，请检查后重新导入:</div>{0}", RenderDataError(Errors.ToArray()));
                return false;
            }
            // Tested after the error list, so a sheet holding only a header row reports that there
            // is no data.
            if (nValidRows == 0)
            {
                this._LastError = "<span style='color:#ff0000';>上传的Excel中没有任何可供导入的数据</span>";
                return false;
            }
            return true;
        }

        //输出结果

        private string RenderDataError(ErrorRowInfo[] Errors)
        {
            // Builds the same styled table as the database error listing, with separate row,
            // column and reason cells.
            HtmlTable tabErrors = new HtmlTable();
            tabErrors.CellPadding = 4;
            tabErrors.CellSpacing = 1;
            tabErrors.Width = "100%";
            tabErrors.BgColor = "#E0E0E0";
            tabErrors.Attributes.Add("class", "tab-error");

            HtmlTableRow trHead = new HtmlTableRow();

            HtmlTableCell thCell = new HtmlTableCell("th");
            thCell.InnerText = "行号";
            thCell.Width = "60";
            trHead.Cells.Add(thCell);

            thCell = new HtmlTableCell("th");
            thCell.InnerText = "列名";
            thCell.Width = "80";
            trHead.Cells.Add(thCell);

            thCell = new HtmlTableCell("th");
            thCell.InnerText = "发生错误原因";
            trHead.Cells.Add(thCell);
            tabErrors.Rows.Add(trHead);

            foreach (ErrorRowInfo err in Errors)
            {
                HtmlTableRow trData = new HtmlTableRow();
                HtmlTableCell tdData = new HtmlTableCell();
                // The stored index is zero-based, so 0 is shown as row 1.
                tdData.InnerText = (err.RowIndex + 1).ToString();
                trData.Cells.Add(tdData);
                tdData = new HtmlTableCell();
                tdData.InnerText = err.ColumnName;
                trData.Cells.Add(tdData);
                tdData = new HtmlTableCell();
                // The reason goes in as encoded HTML inside a red span; the row and column cells
                // use InnerText, so they are encoded on render.
                tdData.InnerHtml = string.Format("<span style='color:red'>{0}</span>", HttpUtility.HtmlEncode(err.Error));
                trData.Cells.Add(tdData);
                tabErrors.Rows.Add(trData);
            }
            StringBuilder sbBuider = new StringBuilder();
            HtmlTextWriter wr = new HtmlTextWriter(new StringWriter(sbBuider));
            tabErrors.RenderControl(wr);
            // Closing the writer flushes the rendered markup into sbBuider before it is read.
            wr.Close();
            wr.Dispose();
            return sbBuider.ToString();
        }

        /// <summary>
        /// 将列名作为SQLite标识符加上双引号
        /// </summary>
        /// <param name="pName"></param>
        /// <returns></returns>
        private static string QuoteIdentifier(string pName)
        {
            // Wraps the name in double quotes and doubles any embedded quote, so a"b becomes
            // "a""b". Null is quoted as an empty identifier.
            return "\"" + (pName ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// 删除导入的文件
        /// </summary>
        private void DeleteFile()
        {
            try
            {
                // Any failure to delete is swallowed, so a call never throws.
                File.Delete(this._ExcelFile);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 读取Excel指定单元格的值
        /// 如果解析到一个空白单元格则返回null
        /// 不会有布尔类型
        /// </summary>
        /// <param name="pCell"></param>
        /// <returns></returns>
        private object ReadCellValue(ICell pCell)
        {
            // A cell that does not exist reads like a blank one.
            if (null == pCell) { return null; }
            string sTestDate = "";
            switch (pCell.CellType)
            {
                case CellType.Blank:
                    return null;
                case CellType.Boolean:
                    // A boolean cell returns a bool. It is not a string, so as a header it fails
                    // the header checks; as data it is stored as True or False text.
                    return pCell.BooleanCellValue;
                case CellType.Numeric:
                    //通过上述函数制服了使用的下拉菜单的HSSF包的问题
                    if (DateUtil.IsCellDateFormatted(pCell))
                    {
                        // The date is formatted with time. A value at midnight returns just the
                        // yyyy-MM-dd part; any other time keeps the full yyyy-MM-dd HH:mm:ss text.
                        sTestDate = pCell.DateCellValue.ToString("yyyy-MM-dd HH:mm:ss");
                        //如果是日期,应该进一步检查是仅仅有日期,还是还包含时间
                        if (!sTestDate.EndsWith(" 00:00:00"))
                        {
                            return sTestDate; //包含时间
                        }
                        else
                        {
                            return sTestDate.Replace(" 00:00:00", "");
                        }
                    }
                    else
                    {
                        // Plain numbers come back as double, and the type checks then parse their
                        // ToString form.
                        return pCell.NumericCellValue;
                    }
                case CellType.String:
                    // Text is trimmed, so whitespace-only cells count as empty and read as null.
                    string sCellVal = pCell.StringCellValue.Trim();
                    if (string.IsNullOrEmpty(sCellVal))
                    {
                        return null;
                    }
                    if (sCellVal.Trim().Length == 0)
                    {
                        return null;
                    }
                    return sCellVal;
                // Formula, error and any other cell types read as null, so required columns
                // holding them are reported as unreadable.
                default:
                    return null;
            }
        }

        #endregion
        #endregion
    }

    /// <summary>
    /// Excel中的某一行的列检查错误
    /// </summary>
    public class ErrorRowInfo
    {
        /// <summary>
        /// 行索引,从零开始
        /// </summary>
        public int RowIndex { get; set; }
        /// <summary>
        /// 列名
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// Plain reason text; RenderDataError HTML-encodes it.
        /// </summary>
        public string Error { get; set; }
    }
    #endregion

    #region 检查的项目和对应的结果集合以及从配置中获取检查项目的方式

    /// <summary>
    /// 存储检查项目,对应的在配置文件中的inputCheck节项
    /// </summary>
    public class InputCheckCollection : System.Collections.Specialized.NameObjectCollectionBase
    {
        /// <summary>
        /// Values are display strings taken from each element's inner text; the whole collection
        /// goes to Procedure for the score check.
        /// </summary>
        public void Add(string pName, string pItem)
        {
            base.BaseAdd(pName, pItem);
        }
        public void Clear()
        {
            base.BaseClear();
        }
        public string this[int index]
        {
            get { return (string)base.BaseGet(index); }
        }
        public string this[string name]
        {
            get { return (string)base.BaseGet(name); }
        }
    }

    /// <summary>
    /// 导入输入的检查项
    /// </summary>
    public class InputCheckConfig : System.Configuration.IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section)
        {
            //检查导入设置的accesstable,返回结果为此数据库表的导入配置
            InputCheckCollection cCollect = new InputCheckCollection();
            //循环组中所有的节点
            foreach (XmlNode subE in section.ChildNodes)
            {
                // The element's tag name is the key and its inner text is the value; attributes
                // are ignored.
                string sGroupName = subE.Name;
                string sDisplayName = subE.InnerText;
                cCollect.Add(sGroupName, sDisplayName);
            }
            return cCollect;
        }
    }
    #endregion

    #region 导出的Excel中所包含的列
    /// <summary>
    /// Excel导出列配置的集合，此集合包含导出不同数据集的配置
    /// </summary>
    public class ExcelExportCollection : System.Collections.Specialized.NameObjectCollectionBase
    {
        /// <summary>
        /// Keys are export group names taken from element tags; each group holds its ordered column
        /// settings.
        /// </summary>
        public void Add(string pName, ExcelExportColumns pItem)
        {
            base.BaseAdd(pName, pItem);
        }
        public void Clear()
        {
            base.BaseClear();
        }
        public ExcelExportColumns this[int index]
        {
            get { return (ExcelExportColumns)base.BaseGet(index); }
        }
        public ExcelExportColumns this[string name]
        {
            get { return (ExcelExportColumns)base.BaseGet(name); }
        }
    }
    /// <summary>
    /// Excel导出列的配置项
    /// </summary>
    public class ExcelExportColumns : System.Collections.Specialized.NameObjectCollectionBase
    {
        /// <summary>
        /// Columns are keyed by database field name and kept in config order.
        /// </summary>
        public void Add(string pName, ExcelExportItem pItem)
        {
            base.BaseAdd(pName, pItem);
        }
        public void Clear()
        {
            base.BaseClear();
        }
        public ExcelExportItem this[int index]
        {
            get { return (ExcelExportItem)base.BaseGet(index); }
        }
        public ExcelExportItem this[string name]
        {
            get { return (ExcelExportItem)base.BaseGet(name); }
        }
    }

    /// <summary>
    /// Excel导出列配置项的具体属性 
    /// </summary>
    public class ExcelExportItem
    {
        /// <summary>
        /// Excel中显示的列名
        /// </summary>
        public string ColumnName { get; set; }
        /// <summary>
        /// Excel中显示列的宽度默认为80
        /// </summary>
        public ushort ColumnWidth { get; set; }
        /// <summary>
        /// 从数据库中查询出来的字段名
        /// </summary>
        public string FieldName { get; set; }
        /// <summary>
        /// 数据库对应的数据类型
        /// </summary>
        public DbType DbType { get; set; }
        /// <summary>
        /// 小数点后保留几位数
        /// </summary>
        public byte Precision { get; set; }
    }

    /// <summary>
    /// 从Web.config中读取Excel导出列的配置项
    /// </summary>
    public class ExcelExportItemConfig : IConfigurationSectionHandler
    {
        /// <summary>
        /// 从配置中创建Excel导出列的配置
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="configContext"></param>
        /// <param name="section"></param>
        /// <returns></returns>
        public object Create(object parent, object configContext, XmlNode section)
        {
            // Built the same way as the import checks: one entry per child element and one item
            // per column child.
            ExcelExportCollection cCollect = new ExcelExportCollection();
            foreach (XmlNode subE in section.ChildNodes)
            {
                string sGroupName = subE.Name;
                ExcelExportColumns eColumns = new ExcelExportColumns();
                XmlNodeList lstCols = subE.SelectNodes("column");
                foreach (XmlNode subcol in lstCols)
                {
                    ExcelExportItem eItem = new ExcelExportItem();
                    // The name and column attributes have no fallback, unlike width, type and
                    // precision, so both must be present on every column element.
                    eItem.FieldName = subcol.Attributes["name"].Value;
                    eItem.ColumnName = subcol.Attributes["column"].Value;
                    if (null != subcol.Attributes["width"])
                    {
                        // ushort.Parse rejects negative or non-numeric widths by throwing; an
                        // absent width becomes 80.
                        eItem.ColumnWidth = ushort.Parse(subcol.Attributes["width"].Value);
                    }
                    else
                    {
                        eItem.ColumnWidth = 80;
                    }
                    if (null != subcol.Attributes["type"])
                    {
                        // The type name is matched to a DbType member without regard to case, so
                        // decimal gives DbType.Decimal. An unknown name throws.
                        eItem.DbType = (DbType)Enum.Parse(typeof(DbType), subcol.Attributes["type"].Value, true);

                    }
                    else
                    {
                        eItem.DbType = DbType.String;
                    }
                    if (null != subcol.Attributes["precision"])
                    {
                        // byte.Parse limits precision to 0 to 255.
                        eItem.Precision = byte.Parse(subcol.Attributes["precision"].Value);
                    }
                    else
                    {
                        eItem.Precision = 0; //不保留小数点位数
                    }
                    // Keyed by field name, so a lookup by name returns the first column that uses
                    // a given field.
                    eColumns.Add(eItem.FieldName, eItem);
                }
                cCollect.Add(sGroupName, eColumns);
            }
            return cCollect;
        }
    }
    #endregion
}
