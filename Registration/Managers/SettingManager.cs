/*
 * Each call reads the whole file again, so nothing is cached between calls, and a write rewrites
 * the file with every setting it held. The typed getters and setters wrap GetSetting and
 * SetSetting. Dates are written in round-trip form and numbers in the invariant culture, and they
 * come back through GetDate and GetNumber.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Registration.Enum;
using Registration.Utilities;

namespace Registration.Managers
{
    /// <summary>
    /// The registration store: two plain files beside the program, a line "Setting=value" for each
    /// setting. The registration settings live in the registration file, the trial settings in the
    /// trial file. A setting never set reads "", a date 1/1/0001 and a number 0.
    /// </summary>
    public class SettingManager
    {
        public static string RegistrationFile
        {
            get { return FileManager.GetFileInAppDirectory("registration.dat"); }
        }

        public static string TrialFile
        {
            get { return FileManager.GetFileInAppDirectory("trial.dat"); }
        }

        public object GetSetting(RegFileSetting setting)
        {
            string value;
            // A missing file or key gives "". The value is always a string, even though the method
            // returns object.
            return Read(FileOf(setting)).TryGetValue(setting.ToString(), out value) ? value : "";
        }

        public void SetSetting(RegFileSetting setting, object value)
        {
            string file = FileOf(setting);
            // Reading first keeps the file's other settings, so only this key is replaced or
            // added.
            Dictionary<string, string> settings = Read(file);
            // Dates are kept in the round-trip format, so they read back the same on any culture.
            settings[setting.ToString()] = value is DateTime ? ((DateTime)value).ToString("o") : Convert.ToString(value, CultureInfo.InvariantCulture);

            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in settings)
                lines.Add(pair.Key + "=" + pair.Value);
            // The whole file is replaced, with its lines in the dictionary's enumeration order.
            File.WriteAllLines(file, lines.ToArray());
        }

        public StartUpFunctions.ActivationState GetActivationState()
        {
            string state = (string)GetSetting(RegFileSetting.ActivationState);
            // A name written by SaveActivationStatus, such as "WaitForActivation", parses back. A
            // name that is not in the enum makes Enum.Parse throw.
            return state == "" ? StartUpFunctions.ActivationState.NotRegisterd : (StartUpFunctions.ActivationState)System.Enum.Parse(typeof(StartUpFunctions.ActivationState), state);
        }

        public void SaveActivationStatus(StartUpFunctions.ActivationState state)
        {
            SetSetting(RegFileSetting.ActivationState, state);
        }

        public DateTime GetActivationDate()
        {
            return GetDate(RegFileSetting.ActivationDate);
        }

        public DateTime GetTrialStartDate()
        {
            return GetDate(RegFileSetting.TrialStartDate);
        }

        public DateTime GetTrialLastCheckDate()
        {
            return GetDate(RegFileSetting.TrialLastCheckDate);
        }

        public int GetTrialDaysTotal()
        {
            return GetNumber(RegFileSetting.TrialDaysTotal);
        }

        public int GetTrialOption()
        {
            return GetNumber(RegFileSetting.TrialOption);
        }

        /// <summary>
        /// Starts the trial period; its first check is its start.
        /// </summary>
        public void SetTrialPeriodStartData(DateTime startDate, int days, int option)
        {
            // These are four separate writes, and each one reads and rewrites the trial file.
            SetSetting(RegFileSetting.TrialStartDate, startDate);
            SetSetting(RegFileSetting.TrialLastCheckDate, startDate);
            SetSetting(RegFileSetting.TrialDaysTotal, days);
            SetSetting(RegFileSetting.TrialOption, option);
        }

        public void SetTrialPeriodLastCheckDate()
        {
            // This uses local time, and the "o" format saves it with its offset.
            SetSetting(RegFileSetting.TrialLastCheckDate, DateTime.Now);
        }

        private DateTime GetDate(RegFileSetting setting)
        {
            string value = (string)GetSetting(setting);
            // RoundtripKind restores the Kind, so a local date saved by
            // SetTrialPeriodLastCheckDate reads back as local.
            return value == "" ? DateTime.MinValue : DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        private int GetNumber(RegFileSetting setting)
        {
            string value = (string)GetSetting(setting);
            return value == "" ? 0 : int.Parse(value, CultureInfo.InvariantCulture);
        }

        private static string FileOf(RegFileSetting setting)
        {
            // This depends on the enum order: members declared before TrialStartDate go to the
            // registration file, and TrialStartDate and later members go to the trial file.
            return setting < RegFileSetting.TrialStartDate ? RegistrationFile : TrialFile;
        }

        private static Dictionary<string, string> Read(string file)
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            // With no file, the dictionary stays empty and every setting reads as unset.
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int separator = line.IndexOf('=');
                    // A line with no '=', or one that starts with '=', is skipped. The value is
                    // everything after the first '=', so it may itself hold '='. A repeated key
                    // keeps its last value.
                    if (separator > 0)
                        settings[line.Substring(0, separator)] = line.Substring(separator + 1);
                }
            }
            return settings;
        }
    }
}
