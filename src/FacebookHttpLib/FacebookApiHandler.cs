using System;
using System.Configuration;
using System.Net;
using Newtonsoft.Json;

namespace FacebookHttpLib
{
    /// <summary>
    /// Asks the Facebook Graph API, at the settings facebook-graph-url and facebook-access-token,
    /// for the profile of a conversation's sender.
    /// </summary>
    public class FacebookApiHandler
    {
        /// <summary>
        /// The profile of the sender id, or null when the API answers an error.
        /// </summary>
        public FacebookProfile GetFacebookProfile(string senderId)
        {
            var url = $"{ConfigurationManager.AppSettings["facebook-graph-url"]}/{Uri.EscapeDataString(senderId ?? string.Empty)}"
                      + $"?fields=first_name,last_name,profile_pic,link&access_token={Uri.EscapeDataString(ConfigurationManager.AppSettings["facebook-access-token"])}";
            try
            {
                using (var client = new WebClient())
                {
                    return JsonConvert.DeserializeObject<FacebookProfile>(client.DownloadString(url));
                }
            }
            catch (WebException)
            {
                return null;
            }
        }
    }

    public class FacebookProfile
    {
        [JsonProperty("first_name")]
        public string FirstName { get; set; }

        [JsonProperty("last_name")]
        public string LastName { get; set; }

        [JsonProperty("profile_pic")]
        public string ProfilePic { get; set; }

        [JsonProperty("link")]
        public string Link { get; set; }

        public bool IsComplete()
        {
            return !string.IsNullOrEmpty(this.FirstName) && !string.IsNullOrEmpty(this.LastName) && !string.IsNullOrEmpty(this.ProfilePic);
        }
    }
}
