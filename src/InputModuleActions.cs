/*
 * Holds a second, menu-side action set with controller bindings and exposes its pause, submit,
 * cancel and option3 buttons. reset rebuilds the set through InputGame.newInputActions, so
 * opControler also attaches a virtual device here. It then hooks submit, cancel and the main axis
 * into the InControlInputModule on this object.
 */
using InControl;
using UnityEngine;

[RequireComponent(typeof(InControlInputModule))]
public class InputModuleActions : MonoBehaviour {
    static InputModuleActions singleton = null;
    static InputActions inputActions;
    static InputDevice virtualDevice;

    public static TDeviceStyle deviceStyle {
        get {
            return InputGame.getDeviceStyle(inputActions, virtualDevice);
        }
    }
    public static PlayerAction pause {
        get { return inputActions.pause; }
    }

    public static PlayerAction cancel {
        get { return inputActions.cancel; }
    }
    public static PlayerAction submit {
        get { return inputActions.submit; }
    }

    public static PlayerAction option3 {
        get { return inputActions.option3; }
    }


    void Start() {
        singleton = this;
        reset();
    }

    public static void reset() {
        InputGame.newInputActions(ref inputActions, ref virtualDevice, true);

        // singleton is set only in Start, so reset must not run before this component has started.
        InControlInputModule inputModule = singleton.GetComponent<InControlInputModule>();
        if (inputModule != null) {
            inputModule.SubmitAction = inputActions.submit;
            inputModule.CancelAction = inputActions.cancel;
            inputModule.MoveAction = inputActions.axis;
        }
    }
}
