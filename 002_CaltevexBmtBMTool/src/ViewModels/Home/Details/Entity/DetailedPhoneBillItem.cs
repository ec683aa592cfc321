/*
 * Represents one call record in the communication history table and turns its fixed-width raw
 * strings into display text. DisplayCallDate combines the year from BillingYearMonth with the
 * month and day from CallDate. It moves the year back by one for January and February bills when
 * IsParentContainDecember is set; IsContainDecember is the static check that a list holds December
 * calls. CallStartTime and FormattedDuration turn hhmmss and the eight-digit duration into clock
 * text, returning an empty string for the all-nines value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caltevex.Bmt.BMTCommon.Extensions;

namespace Caltevex.Bmt.BMTool.ViewModels.Home.Details.Entity
{
    /// <summary>
    /// 回線情報表示用ビューモデルの属性項目　[通信履歴テーブル]　用です。
    /// </summary>
    public class DetailedPhoneBillItem
    {
        public string DisplayCallDate
        {
            get
            {
                // BillingYearMonth is read as yyyyMM and CallDate as MMdd; both must be at least
                // that long, or Substring throws.
                int billingYear = this.BillingYearMonth.Substring(0, 4).ToInt();
                int callMonth = this.CallDate.Substring(0, 2).ToInt();
                int callDay = this.CallDate.Substring(2, 2).ToInt();

                // With billing year Y, bill month 01 and the flag set, CallDate 1225 displays as
                // (Y-1).12.25, while 0105 displays as Y.01.05.
                return string.Format("{0:D4}.{1:D2}.{2:D2}", ModifyYear(billingYear, this.BillingYearMonth.Substring(4, 2), callMonth), callMonth, callDay);
            }
        }

        public string CallStartTime
        {
            get
            {
                // Fewer than six non-space characters means there is no usable hhmmss, so nothing
                // is shown.
                if (string.IsNullOrWhiteSpace(CallStart) || CallStart.Trim().Length < 6)
                {
                    return string.Empty;
                }

                int hour = CallStart.Substring(0, 2).ToInt();
                int minute = CallStart.Substring(2, 2).ToInt();
                int second = CallStart.Substring(4, 2).ToInt();
                // An all-nines start time is shown as empty.
                if (hour == 99 && minute == 99 && second == 99)
                {
                    return string.Empty;
                }

                string splittedYMD = this.DisplayCallDate;

                // The hour is not zero-padded, so 093005 becomes 9:30:05.
                return string.Format("{0}:{1:D2}:{2:D2}", hour, minute, second);
            }
        }

        public string FormattedDuration
        {
            get

            {
                // Duration is read as HHHMMSS plus one tenths digit; the exact value 999999 is
                // shown as empty.
                if (this.Duration == "999999")
                {
                    return string.Empty;
                }

                try
                {
                    int hour = this.Duration.Substring(0, 3).ToInt();
                    int minute = this.Duration.Substring(3, 2).ToInt();
                    int second = this.Duration.Substring(5, 2).ToInt();
                    int tenMinSecond = this.Duration.Substring(7, 1).ToInt();

                    // Hours of 24 or more, minutes or seconds of 60 or more, or a string shorter
                    // than eight characters all throw and fall through to the catch, which shows
                    // nothing.
                    var time = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);

                    // Any nonzero tenths digit adds one second: 00012345 reads as 0h 12m 34s and
                    // displays as 000:12:35.
                    if (tenMinSecond >= 1)
                    {
                        time = time.AddSeconds(1);
                    }

                    return string.Format("{0:D3}:{1:D2}:{2:D2}", time.Hour, time.Minute, time.Second);
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }

        public bool IsParentContainDecember { get; set; }

        private int ModifyYear(int billingYear, string billingMonth, int callMonth)
        {
            int aliesYear = billingYear;

            List<string> months = new List<string>() { "01", "02" };
            // Only January and February bills with the flag set move calls from March through
            // December back one year; calls made in January or February keep the billing year.
            bool isJanFebBillWithDecemberCalls = (this.IsParentContainDecember && months.Contains(billingMonth));
            if (callMonth > 2 && isJanFebBillWithDecemberCalls)
                aliesYear--;
            return aliesYear;
        }

        public static bool IsContainDecember(List<DetailedPhoneBillItem> targetList)
        {
            // True if any item's CallDate starts with month 12; every item needs a CallDate of at
            // least two characters.
            return targetList.Exists((d) =>
            {
                return d.CallDate.Substring(0, 2).ToInt() == 12;
            });
        }

        public decimal? BillingNendo { private get; set; }


        public string BillingYearMonth { get; set; }

        public string CallDate { get; set; }

        public string CallStart { get; set; }

        public string LineNumber { get; set; }

        public string Destination { get; set; }

        public string Duration { get; set; }

        public decimal Fee { get; set; }

        public char DemanderCode { get; set; }

        public int SortOrder { get; set; }
    }
}
