using System;
using System.Text;
using Newtonsoft.Json;

public static class ServerConstants
{
    public enum ResponceStatusCodes
    {
        Success = 1,
        NoResponce = 2,
        NotEnoughEnergy = 3,
        StoreNotEnoughCash = 4,
        StoreNotEnoughGold = 5,
        FailToupdate = 6
    }

    public static string IMEI_VALUE;
    public static string SessionID = "";

    public static string GetJSONFromObject(object obj)
    {
        return JsonConvert.SerializeObject(obj);
    }

    public static T GetValueFromJSON<T>(string json)
    {
        return JsonConvert.DeserializeObject<T>(json);
    }

    // The server answers with Base64 of the UTF-8 JSON.
    public static string GetDecryptedText(string text)
    {
        return Encoding.UTF8.GetString(Convert.FromBase64String(text));
    }
}
