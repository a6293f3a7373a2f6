/*
 * Reads the license state from OldLicenseProvider once and publishes it in static fields for the
 * rest of the application. When the license is valid, it copies every license key and value into
 * LicenseInfoDic, sets the edition flags and builds a display text. Otherwise it computes the
 * remaining trial days. FreeVersion is set last, from the two paths' results.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Cymevio.Database.Main.Logic;
using Cymevio.Database.Main.Properties;
using Cymevio.Database.Shared.Logic;

namespace Cymevio.Database.Main
{
	public static class LicenseManager
	{
		public static bool FreeVersion = false;
		public static bool TrialVersion = false;
		public static bool IsLicensed = false;
		/// <summary>
		/// Stays -1 when the license is valid; only the unlicensed path sets it.
		/// </summary>
		public static int DaysLeft = -1;
		public static string LicenseInfo = "";
		public static string BuildInfo = "";
		public static bool IsProfiLicense = false;
		public static bool IsEnterpriseLicense = false;
		/// <summary>
		/// It is filled with Add, so a second valid-license call would throw on the first key that
		/// is already present.
		/// </summary>
		public static Dictionary<string, string> LicenseInfoDic =
				new Dictionary<string, string>();


		public static void ReadLicenseInformation()
		{
				string licenseinfo = "";

				if (Cymevio.Database.Main.Logic.OldLicenseProvider.StateValid() == (OldLicenseProvider.LicenceState.AppValid
))
				{
					IsLicensed = true;

					licenseinfo = "";
					string email = "";
					string username = "";
					string phone = "";
					string company = "";
					string domain = "";
					string islicensedlabel = Resources.Product_Registered;

					StringBuilder sb = new StringBuilder();

					for (int i = 0; i < Cymevio.Database.Main.Logic.OldLicenseProvider.LicenseInfo().Count; i++)
					{
						String key = Cymevio.Database.Main.Logic.OldLicenseProvider.LicenseInfo().GetKey(i).ToString();
						String val = Cymevio.Database.Main.Logic.OldLicenseProvider.LicenseInfo().GetByIndex(i).ToString();
						LicenseInfoDic.Add(key, val);

						// Keys are matched without regard to case. The licendlic values below are
						// compared with exact case.
						if (key.Equals("licemail", StringComparison.OrdinalIgnoreCase))
							email = val;
						else if (key.Equals("licuser", StringComparison.OrdinalIgnoreCase))
							username = val;
						else if (key.Equals("licphone", StringComparison.OrdinalIgnoreCase))
							phone = val;
						else if (key.Equals("liclicensee", StringComparison.OrdinalIgnoreCase))
							company = val;
						else if (key.Equals("licdomain", StringComparison.OrdinalIgnoreCase))
							domain = val;
						else if (key.Equals("licendlic", StringComparison.OrdinalIgnoreCase))
						{
							// The domain text set here can be overwritten by a licdomain key that
							// comes later, so the result depends on key order.
							if (val.Equals("PROFI") || val.Equals("ENTERPRISE"))
							{
								domain = "unlimited database connections";
								IsProfiLicense = true;
								TrialVersion = false;
							}
							else if (val.Equals("PRO1") || val.Equals("PRO2") || val.Equals("PRO3"))
							{
								domain = Resources.ProfiReplacesFree;
								TrialVersion = false;
								IsProfiLicense = true;
								IsEnterpriseLicense = true;
							}
						}
						else if (key.Equals("licfirst", StringComparison.OrdinalIgnoreCase))
							islicensedlabel = val.ToString();

					}

					// For example, label "Registered" and domain "x" give "Registered - x".
					domain = islicensedlabel + " - " + domain;
					// A non-empty e-mail gives a resource prefix plus the e-mail. Otherwise user,
					// phone and company are joined with commas.
					if (!string.IsNullOrEmpty(email))
						licenseinfo = Resources.RefName + email + "\n" + domain;
					else
						licenseinfo = "Registered for: " + username + ", " + phone + ", " + company + "\n\r" +
										domain;
				}
				else
				{
					// For example, end day 120 and current day 110 give 10 days left and a trial.
					// A negative count is clamped to 0 and is not a trial.
					DaysLeft = Cymevio.Database.Main.Logic.OldLicenseProvider.getDemoEndday() -
								Cymevio.Database.Main.Logic.OldLicenseProvider.getActualDay();
					if (DaysLeft < 0)
					{
						DaysLeft = 0;
						TrialVersion = false;
						licenseinfo = Resources.NotRegistered;
					}
					else
					{
						TrialVersion = true;
						licenseinfo = Resources.Product_Registered + DaysLeft;
					}


				}
				BuildInfo = "Version: " + System.Windows.Forms.Application.ProductVersion;
				LicenseInfo = licenseinfo;
				// True only when the license is not valid and the trial has run out.
				FreeVersion = !IsLicensed && !TrialVersion;
		}

	}

}
