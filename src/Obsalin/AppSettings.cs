/*
 * Holds mutable settings with constructor defaults: a username and password, a phone format and
 * phone filter, a flag for saving only entries that have a phone, URL filters, and min/max
 * interval pairs for list, next-page and detail steps.
 */
using System.Net.NetworkInformation;
using System.Security.Policy;
using System.Drawing.Printing;
using System.Security.Cryptography;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using static System.Net.Mime.MediaTypeNames;
using AngleSharp.Dom;
using Obsalin;

namespace Obsalin
{
    public class AppSettings
    {
        public string PhoneFormat { get; set; }

        public string FilterPhoneInitial { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }
        public bool IsSaveOnlyHasPhone { get; set; }
        /// <summary>
        /// Each Min/Max pair defaults to 1 and 5, and nothing here checks that Min stays at or
        /// below Max.
        /// </summary>
        public int IntervalListMin { get; set; }
        public int IntervalListMax { get; set; }
        public int IntervalNextPageMin { get; set; }
        public int IntervalNextPageMax { get; set; }
        public int IntervalDetailMin { get; set; }
        public int IntervalDetailMax { get; set; }
        public string FilterUrls { get; set; }

        public AppSettings() {
            // Credentials start as empty strings, not null.
            Username = "";
            Password = "";
            // Three string defaults are produced at construction by StringCipher.DecryptString,
            // each with its own integer argument.
            PhoneFormat = StringCipher.DecryptString("", 1534624140);
            FilterPhoneInitial = StringCipher.DecryptString("䘉", 889603633);
            IsSaveOnlyHasPhone = false;
            IntervalListMin = 1;
            IntervalListMax = 5;
            IntervalNextPageMin = 1;
            IntervalNextPageMax = 5;
            IntervalDetailMin = 1;
            IntervalDetailMax = 5;
            FilterUrls = StringCipher.DecryptString("", 1773642538);
        }
    }
}
