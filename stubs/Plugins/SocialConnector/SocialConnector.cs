/*
 * Stand-in for the phone's share sheet (SocialConnector plug-in): prints what would be shared.
 */
using System.IO;
using UnityEngine;

namespace SocialConnector
{
    public class SocialConnector
    {
        public static void Share(string text, string url, string textureUrl = null)
        {
            string image = textureUrl == null ? string.Empty
                : " image " + textureUrl + " (" + new FileInfo(textureUrl).Length + " bytes)";
            Engine.output("share: \"" + text + "\" url \"" + url + "\"" + image);
        }
    }
}
