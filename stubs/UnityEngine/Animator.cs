// Stand-in for Unity's Animator: it keeps its parameters and current state, and plays no clip. The
// clips' animation events are engine assets that are not here, so the host registers, for a parameter
// value, the method that the clip would call at its end, after how long, and the state the animator
// is in then.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;

        public bool IsName(string name)
        {
            return stateName == name || (stateName != null && stateName.EndsWith("." + name, StringComparison.Ordinal));
        }
    }

    public class Animator : Behaviour
    {
        class ClipEvent
        {
            public string parameter;
            public object value;
            public float after;
            public string method;
            public string nextState;
        }

        static readonly Dictionary<int, string> hashNames = new Dictionary<int, string>();
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly List<ClipEvent> clipEvents = new List<ClipEvent>();
        readonly Dictionary<string, List<StateMachineBehaviour>> stateBehaviours = new Dictionary<string, List<StateMachineBehaviour>>();
        string state = string.Empty;

        public static int StringToHash(string name)
        {
            int hash = 17;
            foreach (char c in name)
            {
                hash = hash * 31 + c;
            }
            hashNames[hash] = name;
            return hash;
        }

        static string NameOf(int hash)
        {
            string name;
            return hashNames.TryGetValue(hash, out name) ? name : hash.ToString();
        }

        /// <summary>Stand-in only: when parameter is set to value, after the given seconds the animator is in
        /// nextState (when not null) and method (when not null) is sent to its object, as the clip's event would.
        /// A null parameter stands for the state itself: value is then the name of a state that is played or entered.</summary>
        public void OnParameter(string parameter, object value, float after, string method, string nextState)
        {
            clipEvents.Add(new ClipEvent { parameter = parameter, value = value, after = after, method = method, nextState = nextState });
        }

        void Set(string name, object value)
        {
            parameters[name] = value;
            Fire(name, value);
        }

        void Fire(string parameter, object value)
        {
            foreach (ClipEvent e in clipEvents.ToArray())
            {
                if (e.parameter == parameter && Equals(e.value, value))
                {
                    ClipEvent ev = e;
                    Engine.After(this, ev.after, () =>
                    {
                        if (!isActiveAndEnabled)
                        {
                            return;
                        }
                        if (ev.nextState != null)
                        {
                            Play(ev.nextState);
                        }
                        if (ev.method != null)
                        {
                            gameObject.SendMessage(ev.method);
                        }
                    });
                }
            }
        }

        /// <summary>Stand-in only: a behaviour of the controller's state, told when the animator leaves that state.</summary>
        public void AddStateBehaviour(string stateName, StateMachineBehaviour behaviour)
        {
            List<StateMachineBehaviour> behaviours;
            if (!stateBehaviours.TryGetValue(stateName, out behaviours))
            {
                stateBehaviours[stateName] = behaviours = new List<StateMachineBehaviour>();
            }
            behaviours.Add(behaviour);
        }

        internal void Enter()
        {
            Fire(null, state);
        }

        public void Play(string stateName)
        {
            Play(stateName, -1, 0f);
        }

        public void Play(string stateName, int layer)
        {
            Play(stateName, layer, 0f);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            string left = state;
            state = stateName;
            List<StateMachineBehaviour> behaviours;
            if (left != stateName && stateBehaviours.TryGetValue(left, out behaviours))
            {
                foreach (StateMachineBehaviour behaviour in behaviours)
                {
                    behaviour.OnStateExit(this, new AnimatorStateInfo { stateName = left }, layer);
                }
            }
            Fire(null, stateName);
        }

        public void Play(int stateNameHash)
        {
            Play(NameOf(stateNameHash));
        }

        public void Play(int stateNameHash, int layer)
        {
            Play(NameOf(stateNameHash));
        }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            Play(NameOf(stateNameHash));
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { stateName = state };
        }

        public void SetBool(string name, bool value)
        {
            Set(name, value);
        }

        public void SetBool(int id, bool value)
        {
            Set(NameOf(id), value);
        }

        public void SetInteger(string name, int value)
        {
            Set(name, value);
        }

        public void SetInteger(int id, int value)
        {
            Set(NameOf(id), value);
        }

        public void SetFloat(string name, float value)
        {
            Set(name, value);
        }

        public void SetFloat(int id, float value)
        {
            Set(NameOf(id), value);
        }

        object Get(string name)
        {
            object v;
            return parameters.TryGetValue(name, out v) ? v : null;
        }

        public int GetInteger(string name)
        {
            return Get(name) is int ? (int)Get(name) : 0;
        }

        public int GetInteger(int id)
        {
            return GetInteger(NameOf(id));
        }

        public float GetFloat(string name)
        {
            return Get(name) is float ? (float)Get(name) : 0f;
        }

        public float GetFloat(int id)
        {
            return GetFloat(NameOf(id));
        }
    }
}
