/*
 * Binds the child AIRig to this object as its body and as the mount of every sensor, then calls
 * AIAwake and then AIStart.
 */
using RAIN;
using RAIN.Core;
using RAIN.Perception.Sensors;
using UnityEngine;

public class SetMounts : MonoBehaviour
{
    void Start()
    {
        var rig = GetComponentInChildren<AIRig>();
        rig.AI.Body = gameObject;
        for (int i = 0; i < rig.AI.Senses.Sensors.Count; ++i)
        {
            rig.AI.Senses.Sensors[i].MountPoint = gameObject.transform;
        }
        rig.AIAwake();
        rig.AIStart();
    }

    void Update()
    {
    }
}
