// A run of the example host for a test: it types the host's commands and keeps what they print.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play
{
    public Host Host;

    // A new run from Launch, the random numbers seeded, then these commands.
    public Play(params string[] lines)
    {
        UnityEngine.Random.InitState(7);
        Capture(() => Host = new Host());
        Do(lines);
    }

    // Runs the commands and returns what they printed.
    public string Do(params string[] lines)
    {
        return Capture(() => { foreach (string line in lines) Host.Do(line); });
    }

    public GameObject this[string path] { get { return Host.Resolve(path); } }

    public T Get<T>(string path) { return Host.Resolve(path).GetComponent<T>(); }

    static string Capture(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(old); }
        return output.ToString();
    }
}
