/*
 * Collects up to three full-size image URLs per entity name by driving Firefox through Google
 * search and its Images tab, then persists each entity's photos. One browser session serves all
 * names in turn; each page read goes through SetPageResult and PageResult, and the XPath of a
 * parsed HtmlAgilityPack node is reused to find the live element to click. Failures are caught per
 * photo and per name, so one bad result only skips that photo or that name.
 */
using System;
using System.Linq;
using System.Threading;
using Common.SharedObject.Persons;
using MoreLinq;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Firefox;
using OpenQA.Selenium.IE;
using OpenQA.Selenium.Support.UI;
using HtmlAgilityPack;
using Common.PageParsers;
using BatchCompletor.PersisterPhoto;

namespace Evrifen.CompletorPhoto
{
    public class GoogleProviderPhotos : ProviderPhotos
    {
        public GoogleProviderPhotos(System.Collections.Generic.List<string> entityNames) : base(entityNames)
        {
        }

        public override void Compute()
        {
            // The third argument is a 180-second command timeout; disposing the driver at the end
            // of the using block closes the browser.
            using (IWebDriver driver = new FirefoxDriver(FirefoxDriverService.CreateDefaultService(), new FirefoxOptions { Profile = new FirefoxProfile() }, TimeSpan.FromSeconds(180)))
            {
                IJavaScriptExecutor js = driver as IJavaScriptExecutor;
                // Clearing onbeforeunload keeps a leave-page prompt from blocking the later
                // navigations.
                var unload = (string)js.ExecuteScript("window.onbeforeunload = function(e){};");
                EntityNames.ForEach(delegate (string name)
                {
                    try
                    {
                        driver.Navigate().GoToUrl("https://www.google.fr");
                        IWebElement searchFormElment = driver.FindElement(By.XPath("//input[@name='q']"));
                        searchFormElment.SendKeys(name);
                        Thread.Sleep(1000);
                        SetPageResult(driver);
                        // Both French and English button values are matched, so either interface
                        // language works.
                        IWebElement searchSubmitButton = driver.FindElement(By.XPath("//button[@value='Rechercher'] | //button[@value='Search']"));
                        searchSubmitButton.Click();
                        Thread.Sleep(1000);
                        SetPageResult(driver);
                        HtmlNode imageNode = PageResult.SelectSingleNode("//div[@class='hdtb-mitem hdtb-imb']//a[text()='Images']");
                        // Without an Images tab the name is skipped; return only leaves this
                        // delegate, not the loop over names.
                        if (imageNode == null) return;
                            driver.FindElement(By.XPath(imageNode.XPath)).Click();
                        Thread.Sleep(1000);
                      
                        // The image results URL is saved so each photo attempt can navigate back
                        // to it.
                        string principalUrl = driver.Url;
                        // A name listed twice has two entries, so SingleOrDefault throws and the
                        // outer catch skips that name.
                        var entityPhoto = EntityPhotos.SingleOrDefault(a=>a.Name == name);
                        SetPageResult(driver);
                        HtmlNodeCollection photos = PageResult.SelectNodes("//a[@class='rg_l']");

                        if (photos != null && photos.Any())
                        {
                            // Only the first three result links are tried; with five results, the
                            // last two are never opened.
                            photos.Take(3).ForEach(delegate (HtmlNode photo)
                           {
                               try
                               {
                                   driver.FindElement(By.XPath(photo.XPath)).Click();
                                   Thread.Sleep(1000);
                                    SetPageResult(driver);
                                    
                                       
                                      
                                    var point = PageResult.SelectSingleNode("//a[text()='Image taille réelle'] | //a[text()='Full-size image']");
                                   if (point != null)
                                    {
                                        driver.FindElement(By.XPath(point.XPath)).Click();
                                        Thread.Sleep(3000);
                                        // This implicit wait stays set on the driver for all later
                                        // FindElement calls in the session.
                                        driver.Manage().Timeouts().ImplicitWait = TimeSpan.FromSeconds(15);
                                        SetPageResult(driver);
                                        HtmlNode elt = PageResult.SelectSingleNode("//img");
                                       if (elt != null )
                                        {
                                          // The first img element on the full-size page supplies
                                          // the URL.
                                          entityPhoto.Photos.Add(elt.Attributes["src"].Value);
                                        }
                                    }
                                    driver.Url = principalUrl;
                                    SetPageResult(driver);
                                 
                               }
                               catch (Exception e)
                               {
                                    // After a failed photo the browser returns to the results page
                                    // so the next link can still be tried.
                                    Console.WriteLine("####### error " + e.ToString());
                                    driver.Url = principalUrl;
                                }
                           });
                            // A name whose attempts all found nothing is reported and not
                            // persisted.
                            if (!entityPhoto.Photos.Any())
                            {
                                Console.Write("No photo found");
                                return;
                            }
                            var persister = new PersonPhotosPersister(entityPhoto);
                                persister.Persister();
                        }

                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("#####Big Error"+ e.ToString());
                    }
                });
            }
        }

       
        protected override void LoadPage(IWebDriver driver, string url)
        {
            driver.Url = url;
            SetPageResult(driver);
         
        }

        protected override void WaitAllThingsLoaded(IWebDriver driver)
        {
        }
    }
}
