// Stand-ins for the two outside services the scripts call: the ad service GBNHZshow and the
// analytics service LANRIDORFlurry. Neither reaches a network; each writes one line to standard
// output for every ad shown or event sent.
using System;

public class GBNHZshow
{
    private static GBNHZshow instance;

    public static GBNHZshow Instance { get { return instance ?? (instance = new GBNHZshow()); } }

    public void ShowNow() { Console.WriteLine("Ad shown"); }
}

public class LANRIDORFlurry
{
    private static LANRIDORFlurry instance;

    public static LANRIDORFlurry Instance { get { return instance ?? (instance = new LANRIDORFlurry()); } }

    public void pSetEventStr(string eventName) { Console.WriteLine("Analytics event: " + eventName); }

    public void pSetEventKeyVal(string key, string value) { Console.WriteLine("Analytics event: " + key + " =" + value); }

    public void pEndTimedEvent(string eventName) { Console.WriteLine("Analytics timed event ended: " + eventName); }
}
