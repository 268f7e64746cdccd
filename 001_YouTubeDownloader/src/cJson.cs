using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace YouTubeDownloader
{
    /// <summary>
    /// Reads JSON text into the shapes the site handlers walk: an object becomes a Hashtable, an
    /// array an ArrayList, and strings, numbers and booleans stay plain values. The parsing itself
    /// is done by the framework's JavaScriptSerializer.
    /// </summary>
    public static class cJson
    {
        #region Decode
        /// <summary>
        /// Decodes sJson and returns a Hashtable, ArrayList, string, number (int, long, decimal or
        /// double as the serializer reads it), bool, or null. Null is also returned when the text
        /// is not JSON, so a caller can test for it and try another cut of the page.
        /// </summary>
        public static object JsonDecode(string sJson)
        {
            try
            {
                if (string.IsNullOrEmpty(sJson) || !IsClosed(sJson))
                {
                    return null;
                }
                // Page data often passes the serializer's default 2 MB and 100-level limits.
                JavaScriptSerializer oSerializer = new JavaScriptSerializer();
                oSerializer.MaxJsonLength = int.MaxValue;
                oSerializer.RecursionLimit = 1000;
                return ConvertValue(oSerializer.DeserializeObject(sJson));
            }
            catch (Exception)
            {
                // Text that is not JSON is an expected case for the callers, so it is not logged.
                return null;
            }
        }

        /// <summary>
        /// True when every object, array and string opened in sJson is closed again. Mono's
        /// serializer returns what it read so far for text cut short (e.g. "{\"a\":{\"b\":1}"),
        /// where the callers need null.
        /// </summary>
        private static bool IsClosed(string sJson)
        {
            int nDepth = 0;
            char cQuote = '\0';
            for (int i = 0; i < sJson.Length; i++)
            {
                char c = sJson[i];
                if (cQuote != '\0')
                {
                    // Inside a string only its own closing quote counts; a backslash skips the next
                    // character.
                    if (c == '\\')
                    {
                        i++;
                    }
                    else if (c == cQuote)
                    {
                        cQuote = '\0';
                    }
                }
                else if (c == '"' || c == '\'')
                {
                    cQuote = c;
                }
                else if (c == '{' || c == '[')
                {
                    nDepth++;
                }
                else if ((c == '}' || c == ']') && --nDepth < 0)
                {
                    return false;
                }
            }
            return nDepth == 0 && cQuote == '\0';
        }

        /// <summary>
        /// Turns the serializer's dictionaries and object arrays into Hashtable and ArrayList, down
        /// through every level. Other values are returned as they are.
        /// </summary>
        private static object ConvertValue(object oValue)
        {
            IDictionary<string, object> oDict = oValue as IDictionary<string, object>;
            if (oDict != null)
            {
                Hashtable htResult = new Hashtable();
                foreach (KeyValuePair<string, object> oPair in oDict)
                {
                    htResult[oPair.Key] = ConvertValue(oPair.Value);
                }
                return htResult;
            }
            object[] aValues = oValue as object[];
            if (aValues != null)
            {
                ArrayList arrResult = new ArrayList(aValues.Length);
                foreach (object oItem in aValues)
                {
                    arrResult.Add(ConvertValue(oItem));
                }
                return arrResult;
            }
            return oValue;
        }
        #endregion
    }
}
