// Stand-in for the OUYA console SDK (OuyaSDK: the store and gamer info) and the OuyaInput
// controller script. The store answers unpaid: its receipt list is empty, and only a test's own
// call (OuyaSDK.Receipts) puts a receipt in it. The gamer's name comes from a setting
// (OUYA_USERNAME). OuyaInput reads the engine stand-in's Input: button O of player N is the
// "PlayerN" button, any other button the "<button><N>" button (e.g. "U1", "dL2").
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class OuyaSDK
{
    public interface IJoystickCalibrationListener { void OuyaOnJoystickCalibration(); }
    public interface IFetchGamerInfoListener
    {
        void OuyaFetchGamerInfoOnSuccess(string uuid, string username);
        void OuyaFetchGamerInfoOnFailure(int errorCode, string errorMessage);
        void OuyaFetchGamerInfoOnCancel();
    }
    public interface IGetProductsListener
    {
        void OuyaGetProductsOnSuccess(List<Product> products);
        void OuyaGetProductsOnFailure(int errorCode, string errorMessage);
        void OuyaGetProductsOnCancel();
    }
    public interface IPurchaseListener
    {
        void OuyaPurchaseOnSuccess(Product product);
        void OuyaPurchaseOnFailure(int errorCode, string errorMessage);
        void OuyaPurchaseOnCancel();
    }
    public interface IGetReceiptsListener
    {
        void OuyaGetReceiptsOnSuccess(List<Receipt> receipts);
        void OuyaGetReceiptsOnFailure(int errorCode, string errorMessage);
        void OuyaGetReceiptsOnCancel();
    }

    public class Product { public string identifier = "", name = ""; public int priceInCents; }
    public class Receipt { public string identifier = ""; }

    /// <summary>What the store holds for this gamer: nothing is bought.</summary>
    public static readonly List<Receipt> Receipts = new List<Receipt>();
    public static string[] Joysticks => Enumerable.Range(1, 4).Select(i => "Controller " + i).ToArray();

    static IEnumerable<T> Listeners<T>() => UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).OfType<T>();

    public static bool isIAPInitComplete() => true;

    public static void requestReceiptList()
    {
        foreach (var l in Listeners<IGetReceiptsListener>()) l.OuyaGetReceiptsOnSuccess(new List<Receipt>(Receipts));
    }

    public static void fetchGamerInfo()
    {
        string name = Environment.GetEnvironmentVariable("OUYA_USERNAME") ?? "";
        foreach (var l in Listeners<IFetchGamerInfoListener>())
            if (name == "") l.OuyaFetchGamerInfoOnFailure(-1, "no gamer signed in");
            else l.OuyaFetchGamerInfoOnSuccess(name.GetHashCode().ToString("x8"), name);
    }
}

public enum OuyaPlayer { none = 0, one = 1, two = 2, three = 3, four = 4 }
public enum DeadzoneType { Cartesian, Circular, Rescaled }
public enum OuyaAxis { LSX, LSY, RSX, RSY, R2X, R2Y, L2, R2 }
public enum OuyaJoystick { joystickL, joystickR, joystickR2 }
public enum OuyaTrigger { L2, R2 }
public enum OuyaButton { O, U, Y, A, L1, R1, dU, dD, dL, dR, Left, Right, System }

public static class OuyaInput
{
    static bool continuous = true;
    static DeadzoneType deadzoneType;
    static float deadzone = 0.25f, triggerThreshold = 0.2f;

    public static void SetContinuousScanning(bool on) => continuous = on;
    public static void SetDeadzone(DeadzoneType type, float value) { deadzoneType = type; deadzone = value; }
    public static void SetTriggerThreshold(float value) => triggerThreshold = value;
    /// <summary>The controllers are the host's input: nothing to scan.</summary>
    public static void UpdateControllers() { }

    static string Name(OuyaButton b, OuyaPlayer p) => b == OuyaButton.O ? "Player" + (int)p : b.ToString() + (int)p;
    public static bool GetButton(OuyaButton b, OuyaPlayer p) => Input.GetButton(Name(b, p));
    public static bool GetButtonDown(OuyaButton b, OuyaPlayer p) => Input.GetButtonDown(Name(b, p));
    public static bool GetButtonUp(OuyaButton b, OuyaPlayer p) => Input.GetButtonUp(Name(b, p));

    /// <summary>Player one's left stick follows the arrow keys; the rest rest at zero.</summary>
    public static float GetAxis(OuyaAxis axis, OuyaPlayer p) =>
        p != OuyaPlayer.one ? 0 : axis == OuyaAxis.LSX ? Input.GetAxisRaw("Horizontal") : axis == OuyaAxis.LSY ? Input.GetAxisRaw("Vertical") : 0;
    public static float GetTrigger(OuyaTrigger t, OuyaPlayer p)
    {
        float v = GetAxis(t == OuyaTrigger.L2 ? OuyaAxis.L2 : OuyaAxis.R2, p);
        return v < triggerThreshold ? 0 : v;
    }
    public static Vector2 GetJoystick(OuyaJoystick j, OuyaPlayer p)
    {
        var (x, y) = j == OuyaJoystick.joystickL ? (OuyaAxis.LSX, OuyaAxis.LSY) : j == OuyaJoystick.joystickR ? (OuyaAxis.RSX, OuyaAxis.RSY) : (OuyaAxis.R2X, OuyaAxis.R2Y);
        var v = new Vector2(GetAxis(x, p), GetAxis(y, p));
        return deadzoneType == DeadzoneType.Circular ? CheckDeadzoneCircular(v.x, v.y, deadzone) : deadzoneType == DeadzoneType.Rescaled ? CheckDeadzoneRescaled(v.x, v.y, deadzone)
             : new Vector2(Math.Abs(v.x) < deadzone ? 0 : v.x, Math.Abs(v.y) < deadzone ? 0 : v.y);
    }
    public static Vector2 CheckDeadzoneCircular(float x, float y, float dz) =>
        Math.Sqrt(x * x + y * y) < dz ? Vector2.zero : new Vector2(x, y);
    public static Vector2 CheckDeadzoneRescaled(float x, float y, float dz)
    {
        float m = (float)Math.Sqrt(x * x + y * y);
        if (m < dz) return Vector2.zero;
        float scale = Math.Min(1, (m - dz) / (1 - dz)) / m;
        return new Vector2(x * scale, y * scale);
    }
}
