using UnityEngine;
using UnityEditor;

/// <summary>
/// Editor menu item that creates a blank WeaponStats asset at Assets/NewWeapon.asset and selects
/// it.
/// </summary>
public class CreateWeapon {
    [MenuItem("Assets/Create/New Weapon")]
    public static void MakeWeapon()
    {
        WeaponStats asset = ScriptableObject.CreateInstance<WeaponStats>();
        AssetDatabase.CreateAsset(asset, "Assets/NewWeapon.asset");
        AssetDatabase.SaveAssets();
        EditorUtility.FocusProjectWindow();
        Selection.activeObject = asset;
    }
}
