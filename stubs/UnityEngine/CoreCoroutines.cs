// Stand-in for the game engine's coroutines: Coroutine, WaitForSeconds, WaitWhile and their scheduler.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal static readonly List<Coroutine> all = new List<Coroutine>();
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        object wait;
        float until;
        int frame;
        bool done;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null)
            {
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, method = method };
            all.Add(c);
            c.Step();
            return c;
        }

        internal static void Stop(Predicate<Coroutine> which)
        {
            foreach (Coroutine c in all)
            {
                c.done |= which(c);
            }
        }

        void Step()
        {
            frame = Engine.frame;
            try
            {
                done = !routine.MoveNext() || done; // the routine may have stopped itself
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                done = true;
            }
            wait = done ? null : routine.Current;
            if (wait is WaitForSeconds w)
            {
                until = Time.time + w.seconds;
            }
        }

        bool Alive()
        {
            GameObject go = owner.gameObject;
            return !done && go is not null && !owner.destroyed && !go.destroyed && go.activeInHierarchy;
        }

        /// <summary>
        /// Anything yielded besides a WaitForSeconds or a WaitWhile still waiting resumes on the
        /// next frame, a Coroutine included; Unity instead waits for a yielded Coroutine to finish.
        /// </summary>
        bool Ready() => wait is WaitForSeconds ? Time.time >= until : !(wait is WaitWhile w && w.predicate());

        // Steps, once a frame, every routine whose wait is over; routines started this frame wait for the next.
        internal static void Run()
        {
            int count = all.Count;
            for (int i = 0; i < count; i++)
            {
                Coroutine c = all[i];
                if (c.Alive() && c.frame != Engine.frame && c.Ready())
                {
                    c.Step();
                }
            }
            all.RemoveAll(c => !c.Alive());
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitWhile
    {
        internal readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }
}
