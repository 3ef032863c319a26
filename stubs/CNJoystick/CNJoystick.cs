// Stand-in for the CNJoystick plug-in: the host moves the stick (raised every frame while held) and lifts the finger
using System;
using UnityEngine;

public class CNJoystick : MonoBehaviour
{
    public event Action<Vector3> JoystickMovedEvent;
    public event Action FingerLiftedEvent;
    Vector3? held;

    // Host: hold the stick at dir (x right, y forward, each -1..1).
    public void Move(Vector3 dir)
    {
        held = dir;
        JoystickMovedEvent?.Invoke(dir);
    }

    // Host: lift the finger off the stick.
    public void Lift()
    {
        held = null;
        FingerLiftedEvent?.Invoke();
    }

    void Update()
    {
        if (held.HasValue) JoystickMovedEvent?.Invoke(held.Value);
    }
}
