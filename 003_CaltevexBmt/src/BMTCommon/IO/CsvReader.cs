/*
 * Reads a CSV file row by row with TextFieldParser, splitting on commas, honouring quoted fields
 * and keeping surrounding spaces. Callers check Peek before each ReadLine and dispose the reader
 * to release the file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.VisualBasic.FileIO;

namespace Caltevex.Bmt.BMTCommon.IO
{
    public class CsvReader: IDisposable
    {
        private bool _disposed = false;

        private TextFieldParser csvParser;

        private const int END = -1;
        private const int NOT_END = 1;
        /// <summary>
        /// エンコード指定しなかった場合に使われるエンコーディング
        /// </summary>
        private Encoding defultEncoding = Encoding.GetEncoding("Shift_JIS");

        /// <summary>
        /// CsvReaderを新規作成（エンコーディング省略時はShift_JIS）
        /// </summary>
        /// <param name="filePath">読み込み対象のファイルパス</param>
        /// <param name="encoding">読み込みに使用するエンコーディング</param>
        public CsvReader(string filePath, Encoding encoding = null)
        {
            // The existence check raises FileNotFoundException before the parser tries to open the
            // file.
            if (!System.IO.File.Exists(filePath))
            {
                throw new System.IO.FileNotFoundException("読み取り対象のCSVファイルが存在しません");
            }
            csvParser = new TextFieldParser(filePath, encoding ?? defultEncoding);
            csvParser.Delimiters = new string[] { "," };
            csvParser.HasFieldsEnclosedInQuotes = true;
            csvParser.TrimWhiteSpace = false;
        }

        /// <summary>
        /// csvファイルの次行を読み込みます
        /// </summary>
        /// <returns>全セルの値が格納されてるList</returns>
        public List<string> ReadLine()
        {
            // ReadFields returns null once no data is left, which makes the List constructor
            // throw, so Peek must report more data first.
            return new List<string>(csvParser.ReadFields());
        }

        /// <summary>
        /// 次の行の読込ができるかの確認
        /// </summary>
        /// <returns></returns>
        public int Peek()
        {
            // Returns 1 while rows remain and -1 at the end, so callers compare against -1.
            if (!csvParser.EndOfData)
            {
                return NOT_END;
            }
            return END;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {

            if (!this._disposed)
            {
                if (disposing && csvParser != null)
                {
                    this.csvParser.Close();
                    this.csvParser.Dispose();
                }
            }

            _disposed = true;
        }
    }
}
