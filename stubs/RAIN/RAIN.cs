// Stand-in for the RAIN AI library, which can't be had here, written from the scripts that call it.
// No behaviour-tree assets, navigation mesh or sensing.
using System;
using System.Collections.Generic;
using RAIN.Action;
using RAIN.Perception.Sensors;
using UnityEngine;

namespace RAIN.Action
{
    public enum ActionResult { SUCCESS, FAILURE, RUNNING }

    public class RAINActionAttribute : Attribute { }

    public abstract class RAINAction
    {
        public string actionName;

        public virtual void Start(Core.AI ai) { }
        public abstract ActionResult Execute(Core.AI ai);
        public virtual void Stop(Core.AI ai) { }
    }
}

namespace RAIN.Core
{
    // Sits on a child of the character. Once AIStart has run, each frame runs the AI's actions in
    // turn: Start, then Execute once a frame while it answers RUNNING, then Stop, then the next
    // action, round again.
    public class AIRig : MonoBehaviour
    {
        public AI AI = new AI();
        private bool aiStarted, running;
        private int current;

        // Nothing to wake in the stand-in: the AI is whole from the start.
        public void AIAwake() { }

        public void AIStart()
        {
            aiStarted = true;
        }

        private void Update()
        {
            if (!aiStarted || AI.Actions.Count == 0)
            {
                return;
            }
            RAINAction action = AI.Actions[current];
            if (!running)
            {
                action.Start(AI);
                running = true;
            }
            if (action.Execute(AI) != ActionResult.RUNNING)
            {
                action.Stop(AI);
                running = false;
                current = (current + 1) % AI.Actions.Count;
            }
        }
    }

    public class AI
    {
        public GameObject Body;
        public WorkingMemory WorkingMemory = new WorkingMemory();
        public Motor Motor;
        public Senses Senses = new Senses();

        // The actions that the behaviour tree would run, which the scene gives.
        public List<RAINAction> Actions = new List<RAINAction>();

        public AI()
        {
            Motor = new Motor(this);
        }
    }

    public class WorkingMemory
    {
        private readonly Dictionary<string, object> items = new Dictionary<string, object>();

        public void SetItem<T>(string name, T value)
        {
            items[name] = value;
        }

        // default(T) for a name never set.
        public T GetItem<T>(string name) => items.GetValueOrDefault(name) is T item ? item : default;
    }

    // Walks the Body straight toward a point at a fixed speed, one step a call.
    public class Motor
    {
        private const float Speed = 2f;
        private readonly AI ai;

        internal Motor(AI ai)
        {
            this.ai = ai;
        }

        public void MoveTo(Vector3 position)
        {
            Transform body = ai.Body.transform;
            float distance = Vector3.Distance(position, body.position);
            if (distance > 0)
            {
                body.position += (position - body.position) * (Math.Min(Speed * Time.deltaTime, distance) / distance);
            }
        }
    }

    public class Senses
    {
        public List<RAINSensor> Sensors = new List<RAINSensor>();
    }
}

namespace RAIN.Perception.Sensors
{
    public class RAINSensor
    {
        public Transform MountPoint;
    }
}

namespace RAIN.Navigation.Targets
{
    public class NavigationTargetRig : MonoBehaviour
    {
        public NavigationTarget Target = new NavigationTarget();
    }

    public class NavigationTarget
    {
        public Vector3 PositionOffset;
    }
}
