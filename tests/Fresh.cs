using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs a test body against a fresh copy of the game: the game keeps its state in statics, so each
/// body runs in its own load context with new statics and empty, in-memory PlayerPrefs.
/// The body must not capture locals: a theory's values reach it through args and Arg.
/// </summary>
public static class Fresh
{
    public static void Game(Action body, params object[] args)
    {
        AppContext.SetData("Fresh.Args", args);
        string dir = Path.GetDirectoryName(typeof(Fresh).Assembly.Location);
        Context context = new Context(dir);
        try
        {
            Assembly tests = context.LoadFromAssemblyName(typeof(Fresh).Assembly.GetName());
            MethodBase method = tests.ManifestModule.ResolveMethod(body.Method.MetadataToken);
            object target = method.IsStatic ? null : RuntimeHelpers.GetUninitializedObject(method.DeclaringType);
            method.Invoke(target, null);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        finally
        {
            context.Unload();
        }
    }

    /// <summary>Starts the game for a player who answered the consent dialog on an earlier start.</summary>
    public static string Start()
    {
        UnityEngine.PlayerPrefs.SetInt(Polymer.PolyBaseApi.PrivacyKey, (int)Polymer.UPConstant.UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusAccepted);
        return Commands.Start();
    }

    /// <summary>
    /// Starts a returning player (tutorial done, theme 1, today's counts kept) at level "chapter_level": the chapters
    /// before it cleared, its own at that level, then each "Key=value" pref (an int, else a string) over these.
    /// The game's randomness starts from a fixed seed.
    /// </summary>
    public static string Returning(string level, params string[] prefs)
    {
        int chapter = int.Parse(level.Split('_')[0]);
        var all = Enumerable.Range(1, chapter - 1).Select(c => "Chapter" + c + "=20").Concat(new[] { "First=1", "ThemeID=1",
            "NewDay=" + Date(DateTime.Now), "Chapter=" + chapter, "Chapter" + level.Replace('_', '='),
            "CurrentLevel=" + level, "MaxLevel=" + level }).Concat(prefs);
        foreach (string[] p in all.Select(p => p.Split('=')))
        {
            if (int.TryParse(p[1], out int n)) UnityEngine.PlayerPrefs.SetInt(p[0], n);
            else UnityEngine.PlayerPrefs.SetString(p[0], p[1]);
        }
        UnityEngine.Random.InitState(7);
        return Start();
    }

    /// <summary>A date as the game stores it: yyyymmdd.</summary>
    public static int Date(DateTime d) => d.Year * 10000 + d.Month * 100 + d.Day;

    /// <summary>What the game logs (to standard error) while act runs.</summary>
    public static string Log(Action act)
    {
        TextWriter old = Console.Error, log = new StringWriter();
        Console.SetError(log);
        try { act(); } finally { Console.SetError(old); }
        return log.ToString();
    }

    public static T Arg<T>(int i)
    {
        return (T)((object[])AppContext.GetData("Fresh.Args"))[i];
    }

    class Context : AssemblyLoadContext
    {
        readonly string dir;

        public Context(string _dir) : base(true)
        {
            dir = _dir;
        }

        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(dir, name.Name + ".dll");
            if (name.Name == "Game" || name.Name == "Host" || name.Name == "Tests")
            {
                return LoadFromAssemblyPath(path);
            }
            return null;
        }
    }
}
