/*
 * Writes a DataTable to a new .xlsx file with NPOI, taking column order, headers, widths and value
 * formats from the ConfigKey entry of the "excelExport" configuration section. The constructor
 * runs a registration check against the remote service and sets the row cap, which is unlimited if
 * the check passes and 100 otherwise. Export builds one sheet and passes a shared row index by
 * ref, so WriteHeader fills the first row and WriteData continues below it. When rows are capped,
 * WriteData also appends a red merged notice row. ConfigKey must be set before Export is called.
 */
using Wish.IO;
using NPOI.XSSF.UserModel;
using System;
using System.Configuration;
using System.Data;
using System.IO;
using Wish.Utility;

namespace dalrara.galralor.client.Classes
{
    public class ExcelExport
    {
        /// <summary>
        /// Maximum number of data rows WriteData writes; int.MaxValue means no cap, and any lower
        /// value also makes WriteData append the notice row.
        /// </summary>
        private int mOutCount = int.MaxValue;

        public ExcelExport()
        {
            ConfirmOut();
        }

        /// <summary>
        /// The cap is lifted only when CheckRegite returns 0 and the service answers with Code 0
        /// and PD 1; a null response, any other Code or PD, or a nonzero CheckRegite leaves the cap
        /// at 100.
        /// </summary>
        private void ConfirmOut()
        {
            string mcode = "";
            if (SysGlobal.gDB.CheckRegite(out mcode) == 0)
            {
                // mcode is passed through CustomEncrypt before it goes into the query string.
                RegCodeResult rcr = HttpClientUtils.GetWebMethod<RegCodeResult>(HttpClientUtils.BuildRemoteUrl(
                    string.Format(@"?action=inputregiste&code={0}",
                                    HttpClientUtils.CustomEncrypt(mcode)),
                    false));
                if (rcr != null && rcr.Code == 0 && rcr.PD == 1)
                {
                    mOutCount = int.MaxValue;
                    return;
                }
            }
            mOutCount = 100;//不足版本只能导出100条
        }

        public string ConfigKey { get; set; }

        /// <summary>
        /// Throws if the section or the ConfigKey entry is missing; FileMode.CreateNew makes it
        /// throw an IOException if pFileName already exists, so an existing file is never
        /// overwritten.
        /// </summary>
        public void Export(DataTable pData, string pFileName)
        {
            Object tmp = ConfigurationManager.GetSection("excelExport");
            if (tmp == null)
            {
                throw new Exception("导出配置信息不存在");
            }

            ExcelExportCollection config = tmp as ExcelExportCollection;
            ExcelExportColumns cols = config[this.ConfigKey];

            if (cols == null)
            {
                throw new Exception(string.Format("未找到配置节点{0}", this.ConfigKey));
            }
            XSSFWorkbook book = new XSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet = book.CreateSheet();
            int rowIdx = 0;
            // After the header rowIdx is 1, so the first data row lands on the sheet's second row.
            WriteHeader(sheet, cols, ref rowIdx);
            WriteData(sheet, cols, pData, ref rowIdx);
            //文件流
            using (FileStream writer = new FileStream(pFileName, FileMode.CreateNew))
            {
                book.Write(writer);
                writer.Close();
            }
        }

        /// <summary>
        /// 写入数据
        /// </summary>
        private void WriteData(NPOI.SS.UserModel.ISheet pSheet,
                               ExcelExportColumns pColumns,
                               DataTable pData,
                               ref int pRowIdx)
        {
            var cs = pSheet.Workbook.CreateCellStyle() as NPOI.XSSF.UserModel.XSSFCellStyle;
            cs.DataFormat = 0xe;//设置日期格式

            int outCount = 0;
            foreach (DataRow dr in pData.Rows)
            {
                // Cells follow the configured column order, not the table's, and dr[FieldName]
                // throws if the table lacks a configured field.
                NPOI.SS.UserModel.IRow row = pSheet.CreateRow(pRowIdx++);
                for (int i = 0; i < pColumns.Count; i++)
                {
                    ExcelExportItem xei = pColumns[i];
                    object value = dr[xei.FieldName];
                    // The cell is created before the null check, so a null or DBNull value still
                    // leaves an empty cell and every row keeps the full width.
                    NPOI.SS.UserModel.ICell cell = row.CreateCell(i);
                    if (value == null || value == DBNull.Value)
                    {
                        continue;
                    }
                    // Every branch stores a string, so numbers and dates reach the sheet as text.
                    switch (xei.DbType)
                    {
                        case DbType.Date:
                            // Month and day are written without leading zeros.
                            cell.SetCellValue(((DateTime)value).ToString("yyyy-M-d"));
                            break;
                        case DbType.Double:
                        case DbType.Single:
                            // Precision builds the format, so Precision 2 gives "{0:F2}" and
                            // 3.14159 becomes "3.14".
                            cell.SetCellValue(string.Format("{0:F" + xei.Precision + "}", value));
                            break;
                        case DbType.DateTime:
                            // For a numeric value, one decimal is kept and the point becomes ″, so
                            // 12.34 gives 12.3 and then 12″3.
                            cell.SetCellValue(string.Format("{0:F01}", value).Replace(".", "″"));
                            break;
                        case DbType.DateTime2:
                            // For a numeric value, two decimals are kept and the point becomes ′,
                            // so 5.678 gives 5.68 and then 5′68.
                            cell.SetCellValue(string.Format("{0:F02}", value).Replace(".", "′"));
                            break;
                        default:
                            cell.SetCellValue(value.ToString());
                            break;
                    }
                }
                outCount++;
                // The count is checked after a row is written, so a cap of 100 yields exactly 100
                // rows, and smaller tables are written in full.
                if (outCount >= mOutCount)
                {
                    break;
                }
            }

            // The notice row is added whenever the cap is below int.MaxValue, even if the table
            // had fewer rows than the cap.
            if (mOutCount < int.MaxValue)
            {
                NPOI.SS.UserModel.IRow llRow = pSheet.CreateRow(pRowIdx++);
                NPOI.SS.UserModel.ICell cell = null;

                // Every column gets a cell so the merged region covers real cells, but only the
                // first cell holds the text.
                for (int i = 0; i < pColumns.Count; i++)
                {
                    if (i == 0)
                    {
                        cell = llRow.CreateCell(i);
                    }
                    else
                    {
                        llRow.CreateCell(i);
                    }
                }
                cell.SetCellValue(dalrara.galralor.client.Properties.Resources.ERR_UNAUTH_EXCEL);
                var llFont = pSheet.Workbook.CreateFont() as NPOI.XSSF.UserModel.XSSFFont;
                llFont.FontHeightInPoints = 12;
                llFont.Color = NPOI.SS.UserModel.IndexedColors.Red.Index;
                var llStyle = pSheet.Workbook.CreateCellStyle();
                llStyle.SetFont(llFont);
                cell.CellStyle = llStyle;
                // pRowIdx was post-incremented, so pRowIdx - 1 is the notice row; the merge spans
                // column 0 to the last configured column.
                NPOI.SS.Util.CellRangeAddress addRegion = new NPOI.SS.Util.CellRangeAddress(pRowIdx - 1, pRowIdx - 1, 0, pColumns.Count - 1);
                pSheet.AddMergedRegion(addRegion);
            }
        }

        /// <summary>
        /// 写入头部
        /// </summary>
        /// <param name="pSheet">Excel表</param>
        /// <param name="pColumns">列信息</param>
        /// <param name="pRowIdx">从哪行开始写入</param>
        private void WriteHeader(NPOI.SS.UserModel.ISheet pSheet,
                                 ExcelExportColumns pColumns,
                                 ref int pRowIdx)
        {
            // The height is in twentieths of a point, so 400 is 20 points.
            pSheet.DefaultRowHeight = 400;//设置默认高度
            NPOI.SS.UserModel.IRow sheetRow = pSheet.CreateRow(pRowIdx++);
            for (int i = 0; i < pColumns.Count; i++)
            {
                ExcelExportItem xei = pColumns[i];
                NPOI.SS.UserModel.ICell sheetCell = sheetRow.CreateCell(i);
                sheetCell.SetCellValue(xei.ColumnName);
                sheetCell.CellStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;

                // Widths are in 1/256 of a character, so ColumnWidth 20 becomes 5120, about 20
                // characters.
                pSheet.SetColumnWidth(i, xei.ColumnWidth * 256);
            }
        }
    }
}
