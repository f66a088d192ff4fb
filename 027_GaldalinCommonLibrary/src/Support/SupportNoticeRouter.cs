/*
 * Maps an exception, or a key already derived from one, to a support notice and shows it. A key
 * found in the dictionary shows that notice merged over the defaults; otherwise the dictionary's
 * "UnexpectedError" entry is copied under the unknown key and shown instead. Each displayed notice
 * goes to the displayer together with the launcher action, which by default serializes the notice
 * to a temporary XML file and starts an external checker program with it.
 */
using System;
using Galdalin.Engagement.Common;

namespace Galdalin.CommonLibrary.Support
{
    public class SupportNoticeRouter
    {
        public SupportNoticeRouter(ISupportNotice supportNoticeDefaults, Action<ISupportNotice> appCheckerLauncher, SupportNoticeDictionary dictionary, IDisplaySupportNotice displayer)
        {
            _supportNoticeDefaults = supportNoticeDefaults;
            _dictionary = dictionary;
            _displayer = displayer;
            _appCheckerLauncher = appCheckerLauncher;
        }

        public void HandleException(Exception ex, int skipFrames)
        {
            // The skip count is raised by one before the key is resolved, and the key then follows
            // the same path as the string overload.
            var exceptionKey = SupportExceptionKey.Resolve(ex, skipFrames + 1);
            HandleException(exceptionKey);
        }

        public void HandleException(string exceptionKey)
        {
            if (!DisplayKnownException(exceptionKey))
            {
                DisplayUnexpectedError(exceptionKey);
            }
        }

        bool DisplayKnownException(string exceptionKey)
        {
            ISupportNotice supportNotice;
            // A known key returns true even when its notice has neither Summary nor Details, so
            // nothing is shown and the unexpected-error fallback is not tried.
            if (_dictionary.TryGetValue(exceptionKey, out supportNotice))
            {
                if (IsDisplayable(supportNotice))
                {
                    supportNotice = SupportNoticeFactory.Merge(supportNotice.Key, _supportNoticeDefaults, supportNotice);
                    _displayer.DisplaySupportNotice(supportNotice, _appCheckerLauncher);
                }

                return true;
            }

            return false;
        }

        void DisplayUnexpectedError(string exceptionKey)
        {
            ISupportNotice generic;
            // If the dictionary lacks this entry, or the entry has no text, the error is dropped
            // without showing anything.
            if (_dictionary.TryGetValue("UnexpectedError", out generic))
            {
                if (IsDisplayable(generic))
                {
                    // Text, links and icon come from the generic entry, but the support code
                    // becomes the unknown key and ReadMoreParams is cleared.
                    var unexpectedError = new SupportNotice(exceptionKey)
                    {
                        Summary = generic.Summary,
                        Details = generic.Details,
                        ContactUsDetails = generic.ContactUsDetails,
                        ContactUsPrompt = generic.ContactUsPrompt,
                        ContactUsUrl = generic.ContactUsUrl,
                        ReadMoreParams = string.Empty,
                        ReadMorePrompt = generic.ReadMorePrompt,
                        ReadMoreUrl = generic.ReadMoreUrl,
                        SupportCodePrefix = generic.SupportCodePrefix,
                        SupportCode = exceptionKey,
                        Icon = generic.Icon
                    };

                    var supportNotice = SupportNoticeFactory.Merge(exceptionKey, _supportNoticeDefaults, unexpectedError);
                    _displayer.DisplaySupportNotice(supportNotice, _appCheckerLauncher);
                }
            }
        }

        public static void LaunchAppChecker(ISupportNotice notice)
        {
            var appPath = System.IO.Path.Combine(CommonRegistryLocalMachine.CommonPath, "Galdalin.AppChecker.Console.exe");
            // A random file name gives each launch its own notice file.
            var tempFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName()) + ".xml";
            var serializer = new SupportNoticeSerializer();
            serializer.Serialize(notice, tempFilePath);

            new ExternalProcess().Run(appPath, $"-supportNotice \"{tempFilePath}\"");
        }

        public static SupportNoticeRouter Create(SupportXml supportXml, Action<ISupportNotice> launcher, SupportNoticeDictionary dictionary = null, IDisplaySupportNotice displayer = null)
        {
            // A null launcher, dictionary or displayer falls back to LaunchAppChecker, a
            // dictionary built from the XML's notices, or a new SupportNoticeDisplayer.
            return new SupportNoticeRouter(supportXml.SupportNoticeDefaults, launcher ?? LaunchAppChecker, dictionary ?? new SupportNoticeDictionary(supportXml.SupportNotices), displayer ?? new SupportNoticeDisplayer());
        }

        private static bool IsDisplayable(ISupportNotice supportNotice) =>
            !string.IsNullOrEmpty(supportNotice.Summary) || !string.IsNullOrEmpty(supportNotice.Details);

        private readonly Action<ISupportNotice> _appCheckerLauncher;
        private readonly SupportNoticeDictionary _dictionary;
        private readonly IDisplaySupportNotice _displayer;
        private readonly ISupportNotice _supportNoticeDefaults;
    }
}
