using System;
using System.Reflection;
using System.Windows;
using System.Xml.Serialization;
using Cymevio.Database.Provider;

namespace Cymevio.Business.Logic.Base
{
    public class CommonInfo
    {
        public const string AssemblyVersion = "26.0.0.0";
        public const string AppVersion = AssemblyVersion + "126";
        public const string CompanyName = "Cymevio Software";

        public const string AssemblyCopyright = "Copyright © 2007-2026 Cymevio Software. All rights reserved. Made in Türkiye";

        public static string MajorMinorVersion = "26.0.910";
        public static string BuildVersion = "0126";

        /// <summary>
        /// The first Monday of a month is the 1st plus (8 - DayOfWeek) % 7 days. A month starting
        /// on a Wednesday gives 5, so Monday is the 6th, and the 20th falls in week 14 / 7 + 1 = 3.
        /// Days before that Monday are counted from the previous month's first Monday.
        /// </summary>
        private static int GetWeekNumberOfMonth(DateTime date)
        {
            date = date.Date;
            DateTime firstMonthDay = new DateTime(date.Year, date.Month, 1);
            DateTime firstMonthMonday = firstMonthDay.AddDays((8 - (int)firstMonthDay.DayOfWeek) % 7);
            if (firstMonthMonday > date)
            {
                firstMonthDay = firstMonthDay.AddMonths(-1);
                firstMonthMonday = firstMonthDay.AddDays((8 - (int)firstMonthDay.DayOfWeek) % 7);
            }
            return (date - firstMonthMonday).Days / 7 + 1;
        }
    }
}
