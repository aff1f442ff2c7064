using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and the game's singletons are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts on an empty engine with a data folder (PlayerPrefs, persistentDataPath) of its own.</summary>
    public abstract class EngineTest : IDisposable
    {
        protected readonly string DataFolder;

        protected EngineTest()
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataFolder);
            Environment.SetEnvironmentVariable("UNITY_DATA_DIR", DataFolder);
            Engine.Reset();
        }

        /// <summary>Steps frames of dt seconds until cond holds or maxSeconds of game time pass.</summary>
        protected static bool RunUntil(Func<bool> cond, float maxSeconds, float dt = 0.05f)
        {
            for (float t = 0; t < maxSeconds; t += dt)
            {
                if (cond()) return true;
                Engine.Step(dt);
            }
            return cond();
        }

        public virtual void Dispose()
        {
            Engine.Reset();
            Environment.SetEnvironmentVariable("UNITY_DATA_DIR", null);
        }
    }
}
