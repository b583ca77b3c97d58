// Stand-in for the in-app billing plug-in (Prime31's IAP). Not the plug-in: it reaches no store,
// checks no key, and answers every purchase unpaid. Only a test's own call to AnswerPaidForTest
// makes it answer paid.
using System;
using System.Collections.Generic;
using System.Linq;

public class IAPProduct
{
    public string productId;

    public override string ToString() { return "IAPProduct " + productId; }
}

public static class IAP
{
    static bool answerPaid;

    /// <summary>Checks nothing: no key is made or passed on.</summary>
    public static void init(string key)
    {
    }

    /// <summary>Answers with a product for each Android id.</summary>
    public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
    {
        completionHandler(androidSkus.Select(id => new IAPProduct { productId = id }).ToList());
    }

    public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
    {
        if (answerPaid)
        {
            completionHandler(true, null);
        }
        else
        {
            completionHandler(false, "no billing service: " + productId + " was not paid");
        }
    }

    /// <summary>For tests only: the next purchases answer paid (true) or unpaid (false).</summary>
    public static void AnswerPaidForTest(bool paid)
    {
        answerPaid = paid;
    }
}

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj)
        {
            if (obj is System.Collections.IEnumerable list && !(obj is string))
            {
                foreach (object item in list) { UnityEngine.Debug.Log(item); }
            }
            else
            {
                UnityEngine.Debug.Log(obj);
            }
        }
    }
}
