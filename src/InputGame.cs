/*
 * Owns the gameplay action set as static state, exposes its movement and buttons, reports the kind
 * of device in use and drives rumble. reset, run on Start, rebuilds the set according to
 * opControler, which also decides whether a virtual Xbox 360 or PlayStation 2 device is attached
 * and bound. InputModuleActions reuses newInputActions and getDeviceStyle for its own set.
 * moveUpdate turns the axis into a ramped value in -1..1.
 */
using UnityEngine;
using InControl;

public class InputGame : MonoBehaviour {
    static InputActions inputActions = null;
    static InputDevice virtualDevice;

    /// <summary>
    /// With opControler, 1 gives keyboard-only bindings, 2 a virtual Xbox 360 device and 3 a
    /// virtual PlayStation 2 device; other values give all bindings and no virtual device. With
    /// opLayout, 1 or 2 forces Xbox or PlayStation in deviceLayout.
    /// </summary>
    public static int opControler;
    public static int opLayout;

    public static TDeviceStyle deviceStyle {
        get {
            return getDeviceStyle(inputActions, virtualDevice);
        }
    }
    public static TDeviceStyle deviceLayout {
        get {
            if (opLayout == 1)
                return TDeviceStyle.Xbox;
            else if (opLayout == 2)
                return TDeviceStyle.Playstation;
            return getDeviceStyle(inputActions, virtualDevice);
        }
    }
    /// <summary>
    /// 通过UpdateTick判断目前被按键激活的是键盘(逻辑差一帧)
    /// </summary>
    public static TDeviceStyle getDeviceStyle(InputActions inputActions, InputDevice virtualDevice) {
        // A virtual device takes priority over InControl's active device, so opControler 2 and 3
        // report Xbox or Playstation.
        if (virtualDevice != null) {
            return toDeviceStyle(inputActions, virtualDevice.DeviceStyle);
        }
        if (inputActions.ActiveDevice != null) {
            return toDeviceStyle(inputActions, inputActions.ActiveDevice.DeviceStyle);
        }
        // Keyboard1 is the fallback when no device is active.
        return TDeviceStyle.Keyboard1;
    }

    static TDeviceStyle toDeviceStyle(InputActions inputActions, InputDeviceStyle idStyle) {
        // Keyboard input has the Unknown style. Arrows win ties, so Keyboard2 is reported only
        // when the WASD axis updated more recently.
        if (idStyle == InputDeviceStyle.Unknown) { //键盘为鼠标最后更新时，使用键盘
            if (inputActions.axis1.UpdateTick >= inputActions.axis2.UpdateTick)
                return TDeviceStyle.Keyboard1;
            return TDeviceStyle.Keyboard2;
        }
        if (idStyle == InputDeviceStyle.Xbox360 || idStyle == InputDeviceStyle.XboxOne) {
            return TDeviceStyle.Xbox;
        }
        if (idStyle == InputDeviceStyle.PlayStation2 || idStyle == InputDeviceStyle.PlayStation3 || idStyle == InputDeviceStyle.PlayStation4) {
            return TDeviceStyle.Playstation;
        }
        return TDeviceStyle.Other;
    }

    public static PlayerTwoAxisAction axis {
        get { return inputActions.axis; }
    }

    public static PlayerAction fire {
        get { return inputActions.fire; }
    }
    public static PlayerAction jump {
        get { return inputActions.jump; }
    }
    public static PlayerAction roll {
        get { return inputActions.roll; }
    }
    public static PlayerAction action {
        get { return inputActions.action; }
    }
    public static PlayerAction change {
        get { return inputActions.change; }
    }

    void Start() {
        reset();
    }

    /// <summary>
    /// Vibrate the specified f(0~1).
    /// </summary>
    public static void vibrate(float f) {
        // Returns without an active device; zero or negative f stops rumble.
        if (InputManager.ActiveDevice == null)
            return;

        if (f > 0) {
            InputManager.ActiveDevice.Vibrate(f);
        }
        else {
            InputManager.ActiveDevice.StopVibration();
        }
    }

    public static void reset() {
        if (opControler == 1)
            newInputActions(ref inputActions, ref virtualDevice, false);
        else
            newInputActions(ref inputActions, ref virtualDevice, true);
    }

    public static void newInputActions(ref InputActions actions, ref InputDevice virtualDevice, bool bJoystickBindings = true) {
        // The previous set is destroyed and any virtual device detached first, so repeated resets
        // do not stack sets or devices.
        if (actions != null)
            actions.Destroy();
        actions = new InputActions(bJoystickBindings);

        //remove virtual device
        if (virtualDevice != null) {
            InputManager.DetachDevice(virtualDevice);
            virtualDevice = null;
        }

        if (opControler == 2) {
            virtualDevice = new VirtualXbox360();
            InputManager.AttachDevice(virtualDevice);
            // Setting Device ties this set's controller input to the virtual device instead of
            // whichever device is active.
            actions.Device = virtualDevice;
        }
        else if (opControler == 3) {
            virtualDevice = new VirtualPlaystation2();
            InputManager.AttachDevice(virtualDevice);
            actions.Device = virtualDevice;
        }
    }

    /// <summary>
    /// sens is the ramp rate per second, and limit is the axis deflection that counts as pressed.
    /// </summary>
    const float sens = 3, limit = 0.5f;
    public static void moveUpdate(ref Vector2 move) {
        PlayerTwoAxisAction axis = InputGame.axis;
        // Past the limit, move.x heads toward the pressed side at sens per second and starts from
        // 0 if it was on the other side. At 60 fps each frame adds 3/60 = 0.05, reaching 1 after
        // 20 frames.
        if (axis.X <= -limit || axis.X >= limit) {
            if (axis.X > 0) {
                move.x = Mathf.Clamp(move.x + sens * Time.deltaTime, 0, 1);
            }
            else {
                move.x = Mathf.Clamp(move.x - sens * Time.deltaTime, -1, 0);
            }
        }
        else if (move.x != 0) {
            // Inside the limit, move.x returns to 0 at twice the rate, so a full 1 decays in 1/6
            // s.
            if (move.x > 0)
                move.x = Mathf.Clamp(move.x - 2 * sens * Time.deltaTime, 0, 1);
            else
                move.x = Mathf.Clamp(move.x + 2 * sens * Time.deltaTime, -1, 0);
        }

        // y follows the same ramp rules, independently of x.
        if (axis.Y <= -limit || axis.Y >= limit) {
            if (axis.Y > 0) {
                move.y = Mathf.Clamp(move.y + sens * Time.deltaTime, 0, 1);
            }
            else {
                move.y = Mathf.Clamp(move.y - sens * Time.deltaTime, -1, 0);
            }
        }
        else if (move.y != 0) {
            if (move.y > 0)
                move.y = Mathf.Clamp(move.y - 2 * sens * Time.deltaTime, 0, 1);
            else
                move.y = Mathf.Clamp(move.y + 2 * sens * Time.deltaTime, -1, 0);
        }
    }
}
