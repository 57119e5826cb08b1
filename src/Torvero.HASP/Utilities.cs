#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32.SafeHandles;
using Torvero.HASP.Properties;

#endregion

namespace Torvero.HASP
{
    /// <summary>
    /// Предоставляет набор вспомогательных методов, используемых приложением "Аладдин".
    /// </summary>
    public static class Utilities
    {
        #region Constant fields

        /// <summary>
        /// Passed to both Hasp.GetInfo and Hasp.Login.
        /// </summary>
        private const string VendorCode = "VENDOR_CODE_PLACEHOLDER";

        #endregion

        #region Static methods

        /// <summary>
        /// Выводит системное оповещение об истекающем сроке действия лицензии.
        /// </summary>
        /// <param name="features">Список номеров всех защищённых областей памяти, которые требуется проверить.
        /// В случае, если среди модулей, отмеченных данными кодами, обнаружен хотя бы один просроченный, 
        /// срок действия лицензии считается истёкшим.</param>
        /// <remarks>Для проверки срока действия в общем случае нужно выдать те номера модулей, срок действия которых требуется проверять.</remarks>
        public static void CheckExpirationDate(IEnumerable<int> features)
        {
            bool allFeaturesFound;
            var expirationDate = GetExpirationDate(features, out allFeaturesFound);
            // Returns silently only when every listed feature is installed and none of them
            // expires; an empty list also returns here. If the key information cannot be read,
            // allFeaturesFound is false and the error balloon shows.
            if (allFeaturesFound && expirationDate == DateTimeOffset.MaxValue)
                return;

            // Значок в области уведомлений живёт, пока оповещение не закроют или не нажмут, либо до выхода из приложения.
            var trayIcon = new System.Windows.Forms.NotifyIcon();
            {
                using (var torveroIconStream = Assembly.GetExecutingAssembly()
                    .GetManifestResourceStream("Torvero.HASP.Resources.torvero.ico"))
                {
                    using (var torveroIconBitmap = (Bitmap)Image.FromStream(torveroIconStream))
                    {
                        string title;
                        string text;
                        var icon = ToolTipIcon.None;

                        // Computed for every branch, though only the expiry branches show the date
                        // and the day count.
                        var timeLeft = expirationDate - DateTimeOffset.UtcNow;
                        var dateString = expirationDate.ToLocalTime().ToString("yyyy-MM-dd");
                        // Whole days, rounded down and never negative. With 1.9 days left it shows
                        // 1; an expired licence would show 0.
                        var timeLeftInDays = Math.Max(0, (int)Math.Floor(timeLeft.TotalDays));
                        var daysLeftText = string.Format(" ({0} {1})", timeLeftInDays, MakeDaysSuffix(timeLeftInDays));

                        if (!allFeaturesFound)
                        {
                            title = SR.Error;
                            text = SR.ApplicableDongleNotFound;
                            icon = ToolTipIcon.Error;
                        }
                        else if (timeLeft <= TimeSpan.Zero)
                        {
                            title = SR.Error;
                            text = string.Format(SR.LicenseHasExpired, dateString);
                            icon = ToolTipIcon.Error;
                        }
                        else
                        {
                            // Up to 30 days left gives a warning; more than that only informs.
                            if (timeLeft <= TimeSpan.FromDays(30))
                            {
                                title = SR.Warning;
                                icon = ToolTipIcon.Warning;
                            }
                            else
                            {
                                title = SR.Notification;
                                icon = ToolTipIcon.Info;
                            }
                            text = string.Format(SR.LicenseIsExpiring, dateString) + daysLeftText;
                        }

                        // GetHicon creates a native handle that Icon.FromHandle does not own, so
                        // release frees it with DestroyIcon.
                        IntPtr windowsIconHandle = default(IntPtr);
                        EventHandler release = null;
                        // Declared first and assigned here so the handler can unsubscribe itself
                        // from ProcessExit.
                        release = (sender, e) =>
                        {
                            AppDomain.CurrentDomain.ProcessExit -= release;
                            trayIcon.Dispose();
                            if (windowsIconHandle != default(IntPtr))
                                Win32Native.User32.DestroyIcon(windowsIconHandle);
                            // Zeroed so that a second call, from the other balloon event or from
                            // process exit, does not destroy the handle twice.
                            windowsIconHandle = default(IntPtr);
                        };
                        try
                        {
                            windowsIconHandle = torveroIconBitmap.GetHicon();
                            trayIcon.Icon = Icon.FromHandle(windowsIconHandle);
                            trayIcon.BalloonTipClosed += release;
                            trayIcon.BalloonTipClicked += release;
                            // Removes the tray icon if the application exits before the balloon is
                            // closed or clicked.
                            AppDomain.CurrentDomain.ProcessExit += release;
                            trayIcon.Visible = true;
                            trayIcon.ShowBalloonTip(2000, title, text, icon);
                        }
                        catch
                        {
                            // Any failure after the tray icon is created releases it before the
                            // exception propagates.
                            release(trayIcon, EventArgs.Empty);
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Russian takes three forms. 1, 21 and 101 take the singular; 2–4 and 22–24 take the few
        /// form; 0, 5–20, 25–30 and 111–114 take the many form.
        /// </summary>
        private static string MakeDaysSuffix(int days)
        {
            if (CultureIs("ru"))
            {
                int mod;
                // DivRem returns the tens and above. A last digit of 1 there marks 11–19, where
                // 11–14 take the many form despite their last digit.
                if (Math.DivRem(days, 10, out mod) % 10 == 1)
                {
                    if (1 <= mod && mod <= 4)
                        return "дней";
                }
                if (mod == 1)
                    return "день";
                if (2 <= mod && mod <= 4)
                    return "дня";
                return "дней";
            }
            if (days == 1)
                return "day"; //// 1 day / 0, 11, 21, 31, 101 days
            return "days";
        }

        /// <summary>
        /// Walks up the parent cultures, so ru-RU matches "ru". It stops at the invariant culture.
        /// </summary>
        private static bool CultureIs(string ietf)
        {
            var culture = CultureInfo.CurrentUICulture;
            while (culture != null && !culture.Equals(CultureInfo.InvariantCulture))
            {
                if (string.Equals(culture.IetfLanguageTag, ietf, StringComparison.OrdinalIgnoreCase))
                    return true;
                culture = culture.Parent;
            }
            return false;
        }
        
        /// <summary>
        /// Находит минимальный срок действия среди используемых модулей.
        /// </summary>
        /// <param name="features">Список номеров всех защищённых областей памяти, которые требуется проверить.
        /// В случае, если среди модулей, отмеченных данными кодами, обнаружен хотя бы один просроченный, 
        /// срок действия лицензии считается истёкшим.</param>
        /// <param name="allFeaturesFound">Если срок действия лицензии удалось определить успешно, присваивается 
        /// <c>true</c>. В противном случае присваивается <c>false</c>.</param>
        /// <returns>Точное UTC-время первого истечения срока действия модулей, указанных в параметре 
        /// <paramref name="features"/>.</returns>
        /// <remarks>Для проверки срока действия в общем случае нужно выдать те номера модулей, срок действия которых требуется проверять.</remarks>
        /// <exception cref="HaspException">Архитектурная ошибка или ошибка чтения данных о лицензии.</exception>
        public static DateTimeOffset GetExpirationDate(IEnumerable<int> features, out bool allFeaturesFound)
        {
            // Returns false with MaxValue when the key information cannot be read at all.
            allFeaturesFound = false;
            var installedFeatures = GetInstalledFeatures();
            if (installedFeatures == null)
                return DateTimeOffset.MaxValue;

            var minimalDate = DateTimeOffset.MaxValue;
            allFeaturesFound = true;
            // A missing feature clears allFeaturesFound but the loop goes on, so the minimum still
            // covers the features found. An empty list gives true and MaxValue.
            foreach (var featureCode in features)
            {
                DateTimeOffset expirationDate;
                if (!installedFeatures.TryGetValue(featureCode, out expirationDate))
                    allFeaturesFound = false;
                else if (minimalDate > expirationDate)
                    minimalDate = expirationDate;
            }
            return minimalDate;
        }

        /// <summary>
        /// Возвращает список доступных свойств установленных модулей.
        /// </summary>
        /// <returns>Список доступных свойств установленных модулей.</returns>
        /// <exception cref="HaspException">Архитектурная ошибка или ошибка чтения данных о лицензии.</exception>
        public static Dictionary<int, DateTimeOffset> GetInstalledFeatures()
        {
            const string scopeXml = "<haspscope />";
            const string formatXml =
                @"
<haspformat root=""hasp_info"">
    <hasp>
        <attribute name=""id"" />
        <feature>
            <attribute name=""id"" />
            <attribute name=""license"" />
        </feature>
    </hasp>
</haspformat>";

            string infoXml = null;
            if (Aladdin.HASP.Hasp.GetInfo(scopeXml, formatXml, VendorCode, ref infoXml) != Aladdin.HASP.HaspStatus.StatusOk)
                return null;

            var infoDocument = XDocument.Parse(infoXml);

            var features = new Dictionary<int, DateTimeOffset>();

            foreach (var feature in infoDocument.Root.Elements("hasp").Elements("feature"))
            {
                var code = int.Parse(feature.Attribute("id").Value, NumberFormatInfo.InvariantInfo);
                
                DateTimeOffset expirationDate;
                // Only expiration licences carry a date. Every other licence type is treated as
                // never expiring.
                if (feature.Attribute("license_type").Value == "expiration")
                {
                    var value = feature.Attribute("exp_date").Value;
                    // exp_date is read as Unix seconds in UTC, so 86400 means one day after the
                    // epoch.
                    expirationDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(
                        long.Parse(value, NumberFormatInfo.InvariantInfo));
                }
                else
                {
                    expirationDate = DateTimeOffset.MaxValue;
                }

                DateTimeOffset existingValue;
                // The same feature id can appear under several keys; the latest expiry among them
                // is kept.
                if (!features.TryGetValue(code, out existingValue))
                {
                    features.Add(code, expirationDate);
                }
                else
                {
                    features[code] = expirationDate > existingValue ? expirationDate : existingValue;
                }
            }

            return features;
        }

        /// <summary>
        /// Читает из памяти ключа строку в кодировке UTF-8 до первого нулевого символа или в заданных границах.
        /// </summary>
        /// <param name="offset">Смещение начала строки</param>
        /// <param name="count">Количество байтов, в которых размещена строка</param>
        /// <param name="str">При успешном выполнении содержит считанную строку</param>
        /// <returns>True, если методу удалось прочитать память ключа</returns>
        public static bool TryGetMemoryString(int offset, int count, out string str)
        {
            // Left empty on every failure path.
            str = string.Empty;

            try
            {
                using (var hasp = new Aladdin.HASP.Hasp(Aladdin.HASP.HaspFeature.FromFeature(100)))
                {
                    int dataLength = 0;
                    if (hasp.Login(VendorCode) != Aladdin.HASP.HaspStatus.StatusOk)
                        return false;

                    var file = hasp.GetFile(Aladdin.HASP.HaspFileId.ReadOnly);
                    if (file == null || !file.IsValid())
                        return false;

                    // The file must hold at least count bytes.
                    if (file.FileSize(ref dataLength) != Aladdin.HASP.HaspStatus.StatusOk || dataLength < count)
                        return false;

                    var description = new byte[count];
                    if (file.Read(description, offset, description.Length) != Aladdin.HASP.HaspStatus.StatusOk)
                        return false;

                    // The text ends at the first zero byte, or at count bytes when there is none.
                    int length = Array.IndexOf(description, (byte)0);
                    if (length == -1)
                        length = description.Length;

                    str = Encoding.UTF8.GetString(description, 0, length);
                    return true;
                }
            }
            catch
            {
                // Any exception from the key calls is reported as false, with str still empty.
                return false;
            }
        }

        #endregion

        #region Nested type: Win32Native
        
        internal static class Win32Native
        {
            #region Nested type: User32

            public static class User32
            {
                private const string DllName = "user32";
                
                /// <summary>
                /// Frees the icon handles made by Bitmap.GetHicon in CheckExpirationDate.
                /// </summary>
                [DllImport(DllName, CharSet = CharSet.Auto)]
                public static extern bool DestroyIcon(IntPtr handle);
            }

            #endregion
        }

        #endregion
    }
}
