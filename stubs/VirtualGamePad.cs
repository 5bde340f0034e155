// Stand-in for a physical gamepad (the Xbox 360 controller XNA 4.0 games read through
// GamePad.GetState / GamePad.SetVibration). It is a keyboard-driven virtual controller
// attached through SDL2: MonoGame DesktopGL reads pads through SDL2, and SDL2 (2.32, as
// shipped with MonoGame 3.8.3) can attach a virtual game controller in the same process.
// MonoGame then sees it as an ordinary pad (PlayerIndex.One when no real pad is present),
// so the game's own input code runs unchanged.
//
// Two ways in:
//  - .NET startup hook: DOTNET_STARTUP_HOOKS=<full path of XnaStandIns.dll>. A background
//    thread waits until the process has loaded SDL and MonoGame has initialised its game
//    controller subsystem, attaches the controller, and then copies the keyboard into it
//    every 10 ms:
//        Enter / keypad Enter = A          Escape     = B
//        Backspace            = Back       Tab        = Start
//        W A S D              = left stick (full deflection)
//        arrow keys           = right stick and D-pad
//        Left Shift           = left trigger, Space = right trigger
//        F12                  = pull the pad out / plug it back in
//    The keyboard is only written on change, so values set through the API below stay
//    until the keys involved change.
//  - In-process (tests): after the Game has initialised SDL, call VirtualGamePad.Attach(),
//    then SetButton / SetAxis, and Detach to pull the pad out. The pad reads the new values
//    after the next Game update (SDL applies them when MonoGame pumps events).
//
// Linux only (finds the SDL instance MonoGame loaded via dlopen(RTLD_NOLOAD) by soname).

using System;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>.NET startup hook entry point (DOTNET_STARTUP_HOOKS); must be in no namespace.</summary>
public static class StartupHook
{
    public static void Initialize()
    {
        var thread = new Thread(XnaStandIns.VirtualGamePad.RunKeyboardLoop)
        {
            IsBackground = true,
            Name = "VirtualGamePad keyboard",
        };
        thread.Start();
    }
}

namespace XnaStandIns
{
    /// <summary>Virtual SDL game controller; button and axis numbers are SDL's game controller ones.</summary>
    public static class VirtualGamePad
    {
        public const int ButtonA = 0, ButtonB = 1, ButtonBack = 4, ButtonStart = 6;
        public const int DPadUp = 11, DPadDown = 12, DPadLeft = 13, DPadRight = 14;
        /// <summary>Sticks: -32768..32767, Y negative is up. Triggers: released -32768 .. pressed 32767.</summary>
        public const int AxisLeftX = 0, AxisLeftY = 1, AxisRightX = 2, AxisRightY = 3, AxisLeftTrigger = 4, AxisRightTrigger = 5;

        private const string SdlSoname = "libSDL2-2.0.so.0";
        private const uint SDL_INIT_GAMECONTROLLER = 0x2000;
        private const int SDL_JOYSTICK_TYPE_GAMECONTROLLER = 1;
        private const int AxisCount = 6, ButtonCount = 15;

        private static readonly object Gate = new object();
        private static IntPtr joystick;
        private static int instanceId;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate uint WasInitFn(uint flags);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate int AttachVirtualFn(int type, int naxes, int nbuttons, int nhats);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate IntPtr JoystickOpenFn(int deviceIndex);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate int InstanceIdFn(IntPtr joystick);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate IntPtr FromInstanceIdFn(int instanceId);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate int SetVirtualButtonFn(IntPtr joystick, int button, byte value);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate int SetVirtualAxisFn(IntPtr joystick, int axis, short value);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate IntPtr GetKeyboardStateFn(IntPtr numkeys);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate IntPtr GetErrorFn();
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate int NumJoysticksFn();
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate int DeviceInstanceIdFn(int deviceIndex);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate int DetachVirtualFn(int deviceIndex);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate void JoystickCloseFn(IntPtr joystick);

        private static WasInitFn wasInit;
        private static AttachVirtualFn attachVirtual;
        private static JoystickOpenFn joystickOpen;
        private static InstanceIdFn joystickInstanceId;
        private static FromInstanceIdFn joystickFromInstanceId;
        private static SetVirtualButtonFn setVirtualButton;
        private static SetVirtualAxisFn setVirtualAxis;
        private static GetKeyboardStateFn getKeyboardState;
        private static GetErrorFn getError;
        private static NumJoysticksFn numJoysticks;
        private static DeviceInstanceIdFn deviceInstanceId;
        private static DetachVirtualFn detachVirtual;
        private static JoystickCloseFn joystickClose;

        [DllImport("libc.so.6", EntryPoint = "dlopen")]
        private static extern IntPtr DlOpen(string file, int mode);
        private const int RTLD_NOW = 2, RTLD_NOLOAD = 4;

        /// <summary>
        /// Attaches and opens the virtual controller if SDL's game controller subsystem is up
        /// (i.e. after the Game has been constructed). Idempotent; attaches a new one if SDL's joystick
        /// subsystem was shut down and initialised again. Returns whether it is attached.
        /// </summary>
        public static bool Attach()
        {
            lock (Gate)
            {
                if (!BindSdl() || wasInit(SDL_INIT_GAMECONTROLLER) == 0)
                    return false;
                if (joystick != IntPtr.Zero && joystickFromInstanceId(instanceId) == joystick)
                    return true;

                int index = attachVirtual(SDL_JOYSTICK_TYPE_GAMECONTROLLER, AxisCount, ButtonCount, 0);
                if (index < 0)
                    throw new InvalidOperationException("SDL_JoystickAttachVirtual failed: " + SdlError());
                IntPtr opened = joystickOpen(index);
                if (opened == IntPtr.Zero)
                    throw new InvalidOperationException("SDL_JoystickOpen failed: " + SdlError());
                joystick = opened;
                instanceId = joystickInstanceId(opened);
                return true;
            }
        }

        /// <summary>Unplugs the virtual controller, as a pad that is pulled out; Attach plugs in a new one.</summary>
        public static void Detach()
        {
            lock (Gate)
            {
                if (joystick == IntPtr.Zero)
                    return;
                for (int index = 0; index < numJoysticks(); index++)
                {
                    if (deviceInstanceId(index) == instanceId)
                    {
                        joystickClose(joystick);
                        detachVirtual(index);
                        break;
                    }
                }
                joystick = IntPtr.Zero;
            }
        }

        /// <summary>Presses (true) or releases (false) an SDL game controller button.</summary>
        public static void SetButton(int sdlButton, bool down)
        {
            IntPtr pad = Joystick();
            if (setVirtualButton(pad, sdlButton, down ? (byte)1 : (byte)0) != 0)
                throw new InvalidOperationException("SDL_JoystickSetVirtualButton failed: " + SdlError());
        }

        /// <summary>Sets an SDL game controller axis (see the Axis* constants for ranges).</summary>
        public static void SetAxis(int axis, short value)
        {
            IntPtr pad = Joystick();
            if (setVirtualAxis(pad, axis, value) != 0)
                throw new InvalidOperationException("SDL_JoystickSetVirtualAxis failed: " + SdlError());
        }

        private static IntPtr Joystick()
        {
            if (!Attach())
                throw new InvalidOperationException("VirtualGamePad: SDL game controller subsystem is not initialised yet (create the Game first).");
            return joystick;
        }

        // Binds to the SDL the process already loaded (the one MonoGame uses); never loads one itself.
        private static bool BindSdl()
        {
            if (setVirtualAxis != null)
                return true;
            IntPtr lib = DlOpen(SdlSoname, RTLD_NOW | RTLD_NOLOAD);
            if (lib == IntPtr.Zero)
                return false;
            wasInit = Bind<WasInitFn>(lib, "SDL_WasInit");
            attachVirtual = Bind<AttachVirtualFn>(lib, "SDL_JoystickAttachVirtual");
            joystickOpen = Bind<JoystickOpenFn>(lib, "SDL_JoystickOpen");
            joystickInstanceId = Bind<InstanceIdFn>(lib, "SDL_JoystickInstanceID");
            joystickFromInstanceId = Bind<FromInstanceIdFn>(lib, "SDL_JoystickFromInstanceID");
            setVirtualButton = Bind<SetVirtualButtonFn>(lib, "SDL_JoystickSetVirtualButton");
            getKeyboardState = Bind<GetKeyboardStateFn>(lib, "SDL_GetKeyboardState");
            getError = Bind<GetErrorFn>(lib, "SDL_GetError");
            numJoysticks = Bind<NumJoysticksFn>(lib, "SDL_NumJoysticks");
            deviceInstanceId = Bind<DeviceInstanceIdFn>(lib, "SDL_JoystickGetDeviceInstanceID");
            detachVirtual = Bind<DetachVirtualFn>(lib, "SDL_JoystickDetachVirtual");
            joystickClose = Bind<JoystickCloseFn>(lib, "SDL_JoystickClose");
            setVirtualAxis = Bind<SetVirtualAxisFn>(lib, "SDL_JoystickSetVirtualAxis");
            return true;
        }

        private static T Bind<T>(IntPtr lib, string name) where T : Delegate
            => Marshal.GetDelegateForFunctionPointer<T>(NativeLibrary.GetExport(lib, name));

        private static string SdlError() => Marshal.PtrToStringUTF8(getError());

        // Startup-hook mode: wait for SDL, attach, then mirror the keyboard into the controller
        // (writing only what changed). Keeps going across SDL shutdown / re-initialisation.
        internal static void RunKeyboardLoop()
        {
            var buttons = new bool?[ButtonCount];
            var axes = new short?[AxisCount];
            IntPtr attached = IntPtr.Zero;
            bool unplugged = false, pullKeyDown = false;
            while (true)
            {
                try
                {
                    Thread.Sleep(10);
                    // F12 (scancode 69) pulls the pad out, and plugs it back in when pressed again.
                    if (BindSdl() && wasInit(SDL_INIT_GAMECONTROLLER) != 0)
                    {
                        bool pullKey = Marshal.ReadByte(getKeyboardState(IntPtr.Zero), 69) != 0;
                        if (pullKey && !pullKeyDown)
                        {
                            unplugged = !unplugged;
                            if (unplugged)
                                Detach();
                        }
                        pullKeyDown = pullKey;
                    }
                    if (unplugged || !Attach())
                        continue;
                    if (attached != joystick)
                    {
                        attached = joystick;
                        Array.Clear(buttons);
                        Array.Clear(axes);
                    }

                    IntPtr keys = getKeyboardState(IntPtr.Zero);
                    bool Key(int scancode) => Marshal.ReadByte(keys, scancode) != 0;
                    short Stick(int negative, int positive) => (short)((Key(negative) ? -32768 : 0) + (Key(positive) ? 32767 : 0));
                    short Trigger(int scancode) => Key(scancode) ? short.MaxValue : short.MinValue;

                    // SDL scancodes: Return 40, Escape 41, Backspace 42, Tab 43, Space 44, A 4, D 7,
                    // S 22, W 26, Right 79, Left 80, Down 81, Up 82, keypad Enter 88, Left Shift 225.
                    Update(buttons, ButtonA, Key(40) || Key(88));
                    Update(buttons, ButtonB, Key(41));
                    Update(buttons, ButtonBack, Key(42));
                    Update(buttons, ButtonStart, Key(43));
                    Update(buttons, DPadUp, Key(82));
                    Update(buttons, DPadDown, Key(81));
                    Update(buttons, DPadLeft, Key(80));
                    Update(buttons, DPadRight, Key(79));
                    Update(axes, AxisLeftX, Stick(4, 7));
                    Update(axes, AxisLeftY, Stick(26, 22));
                    Update(axes, AxisRightX, Stick(80, 79));
                    Update(axes, AxisRightY, Stick(82, 81));
                    Update(axes, AxisLeftTrigger, Trigger(225));
                    Update(axes, AxisRightTrigger, Trigger(44));
                }
                catch (Exception e)
                {
                    // e.g. SDL shut down between Attach and a write; retried on the next round
                    attached = IntPtr.Zero;
                    Console.Error.WriteLine("VirtualGamePad: " + e.Message);
                    Thread.Sleep(500);
                }
            }
        }

        private static void Update(bool?[] last, int button, bool down)
        {
            if (last[button] == down)
                return;
            last[button] = down;
            SetButton(button, down);
        }

        private static void Update(short?[] last, int axis, short value)
        {
            if (last[axis] == value)
                return;
            last[axis] = value;
            SetAxis(axis, value);
        }
    }
}
