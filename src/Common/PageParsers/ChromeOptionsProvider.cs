using System;
using System.Configuration;
using OpenQA.Selenium.Chrome;

namespace Common.PageParsers
{
    public static class ChromeOptionsProvider
    {
        /// <summary>
        /// Chrome's arguments from the setting chrome-arguments, separated by spaces.
        /// </summary>
        public static ChromeOptions GetChromeOptions()
        {
            var options = new ChromeOptions();
            options.AddArguments(ConfigurationManager.AppSettings["chrome-arguments"]
                .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            return options;
        }
    }
}
