/*
 * Collects image URLs for each name through a Google image search driven in Chrome, then persists
 * them per name. Compute() splits the names by position into groups of eight and runs each group's
 * names as parallel tasks. It waits for the whole group before starting the next one. Each name
 * gets its own ChromeDriver. That driver loads the results, pauses for a random delay, and opens
 * up to thirty result links. URLs that GoogleProviderPhoto accepts go into the name's EntityPhotos
 * entry until seven are held, and the entry is then handed to PersonPhotosPersister. Errors are
 * logged per link, per name and per task, so one failure does not stop the others.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using BatchCompletor.PersisterPhoto;
using BatchCompletor.ProviderPhotos.Photo;
using Common.PageParsers;
using Evrifen.CompletorPhoto;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Support.UI;
using NLog;

namespace BatchCompletor.ProviderPhotos
{
    public class GoogleProviderPhotos : ProviderPhotos
    {
        protected static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());

        public GoogleProviderPhotos(List<string> entityNames) : base(entityNames)
        {
        }
        public override void Compute()
        {
            // For example, 20 names give the groups index/8 = 0 for names 0–7, 1 for names 8–15
            // and 2 for names 16–19.
            var numberItems = 8;
            var dataList = EntityNames.Select((name, index) => new {name, index});
            var groupedValues = dataList.GroupBy(g => g.index/numberItems, i => i.name);
            foreach (var items in groupedValues)
            {
                var tasks = new Task[items.Count()];
                for (int i = 0; i < tasks.Length; i++)
                {
                    // i1 copies the loop variable so each delegate keeps its own index. Without
                    // the copy, every task would see the shared i after the loop, which equals the
                    // group size and is past the end of the group.
                    int i1 = i;
                    tasks[i] = Task.Factory.StartNew(delegate(object obj)
                    {
                        try
                        {
                            Logger.Info(string.Format("Parse {0}...", items.ElementAt(i1)));
                            Compute(items.ElementAt(i1));
                            Logger.Info(string.Format("{0} parsed", items.ElementAt(i1)));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(string.Format("Error : {0}", ex.ToString()));
                        }
                    }, i);
                }
                // Each delegate catches its own exceptions, so a failing name does not end the
                // wait or stop the later groups.
                Task.WaitAll(tasks);
            }
        }

        public void Compute(string name)
        {
            // One browser per name, created from the path in the chrome-driver-location setting.
            // The using block disposes it on every return path.
            using (var driver = new ChromeDriver(ConfigurationManager.AppSettings["chrome-driver-location"], ChromeOptionsProvider.GetChromeOptions()))
            {
                try
                {
                    Logger.Info(string.Format("Launch processing for {0}", name));
                    // {0} receives the encoded name, and the remaining query parameters are fixed.
                    var queryString = "https://www.google.com/search?q={0}&source=lnms&tbm=isch&sa=X&ved=0ahUKEwiw_arlwKfVAhUMZ1AKHa71AjQQ_AUICygC&biw=1920&bih=974";
                    // The name is URL-encoded, so spaces become '+' and reserved characters are escaped.
                    driver.Url = string.Format(queryString, WebUtility.UrlEncode(name));

                    try
                    {
                        // Selenium's FindElement throws when the element is absent, so the empty
                        // catch is the usual path. When the element is found, Console.ReadKey
                        // blocks this task until a key is pressed on the console.
                        var recaptcha = driver.FindElement(By.XPath("//div[@id='recaptcha']"));
                        if (recaptcha != null)
                        {

                            Console.ReadKey(); //indiquer recaptcha
                        }
                    }
                    catch (Exception)
                    {

                    }

                    var rand = new Random();

                    //wait between request
                    var waitTimes = new List<int> { 1000,1400,2600,500,1800,2300,1450 };
                    // Next(7) returns 0 to 6, so the pause is one of the listed values, between
                    // 500 and 2600 ms. Index 2, for example, gives 2600.
                    var value = rand.Next(waitTimes.Count);
                    Thread.Sleep(waitTimes[value]);

                    // Clicking a result navigates away, so this address is used to reload the
                    // results page after each link.
                    var originalUrl = driver.Url;
                    // Can be null when the name has no entry in EntityPhotos. Photos are then
                    // not collected and nothing is persisted.
                    var entityPhoto = EntityPhotos.FirstOrDefault(a => a.Name == name);
                    SetPageResult(driver);
                    // Each anchor with class rg_l is one candidate tried below, and this list is
                    // taken once from the first results page.
                    var aNodes = PageResult.SelectNodes("//a[@class='rg_l']");

                    if (aNodes == null || !aNodes.Any()) return;
                    // At most thirty links are tried, and the loop also stops early once the entry
                    // holds seven photos.
                    foreach (var aNode in aNodes.Take(30))
                    {
                        try
                        {
                            var photoProvider = new GoogleProviderPhoto(new GoogleProviderPhotoRequest(driver, name,aNode));

                            photoProvider.Parse();

                            if (!Utility.IsNullOrEmpty(photoProvider.PhotoUrl))
                            {
                                entityPhoto?.Photos.Add(photoProvider.PhotoUrl);
                                Logger.Info(string.Format("photo added {0}", photoProvider.PhotoUrl));

                                // With a null entityPhoto this compares null with 7, which is
                                // false, so all thirty links are tried.
                                if (entityPhoto?.Photos.Count == 7)
                                {
                                    break;
                                }
                            } 
                            else
                                Logger.Info(string.Format("This photo is not insert to {0} photo list.", name));

                            // GoogleProviderPhoto finds the next link again by its XPath on the
                            // live page, so the results page must be reloaded and re-read before
                            // the next pass.
                            driver.Url = originalUrl;
                            SetPageResult(driver);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error("####### error " + ex.ToString());
                            driver.Url = originalUrl;
                        }
                    }

                    // Nothing is persisted when no photo passed or when the name has no entityPhoto.
                    if (entityPhoto == null || !entityPhoto.Photos.Any())
                    {
                        Logger.Error("No photo found");
                        return;
                    }

                    var persister = new BatchCompletor.PersisterPhoto.PersonPhotosPersister(entityPhoto);

                    Logger.Info("Persisting in database..");
                    persister.Persister();
                    Logger.Info("Data persisted");
                }
                catch (Exception ex)
                {
                    Logger.Error("#####Big Error" + ex.ToString());
                }
            }
        }

        protected override void LoadPage(IWebDriver driver, string url)
        {
            driver.Url = url;
            SetPageResult(driver);
        }

        /// <summary>
        /// Does no waiting; the parsing here pauses with Thread.Sleep instead.
        /// </summary>
        protected override void WaitAllThingsLoaded(IWebDriver driver)
        {

        }
    }
}
