using UnityEngine;

// Callback types shared by loaders and UI components. They are distinct delegate types (not
// Action aliases): loaders tell them apart by type and by overload.
namespace DelegateDef
{
    public delegate void calleeVoid();
    public delegate void calleeBool2Void(bool value);
    public delegate void calleeBytes2Void(byte[] bytes);
    public delegate void calleeStrBytes2Void(string text, byte[] bytes);
    public delegate void calleeStr2Void(string text);
    public delegate void calleeTex2Void(Texture2D tex);
    public delegate void calleeAB2Void(AssetBundle ab);
    public delegate void calleeStrAB2Void(string name, AssetBundle ab);
}
