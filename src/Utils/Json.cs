/*
 * Decides whether a string is a JSON object or array. The input is trimmed, its outer brackets
 * must match, and then Json.NET must be able to parse it. Any parse error is written to the
 * console and the method returns false.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GroundSchool.Test.Utils
{
    public class Json
    {
        public static bool IsValid(string strInput)
        {
            strInput = strInput.Trim();
            // This bracket check rejects bare scalars such as 42 or "x", which JToken.Parse would
            // accept. It also rejects "{]" and "[1,2" before any parsing happens.
            if ((strInput.StartsWith("{") && strInput.EndsWith("}")) || //For object
                (strInput.StartsWith("[") && strInput.EndsWith("]"))) //For array
            {
                try
                {
                    JToken.Parse(strInput);
                    return true;
                }
                catch (JsonReaderException jex)
                {
                    //Exception in parsing json
                    Console.WriteLine(jex.Message);
                    return false;
                }
                catch (System.Exception ex) //some other exception
                {
                    Console.WriteLine(ex.ToString());
                    return false;
                }
            }

            return false;
        }
    }
}
