using UnityEngine;
using UnityEditor;

/// <summary>
/// Editor menu item that creates a blank WeaponStats asset at Assets/NewWeapon.asset, or a free
/// numbered name beside it, and selects it.
/// </summary>
public class CreateWeapon {
    [MenuItem("Assets/Create/New Weapon")]
    public static void MakeWeapon()
    {
        WeaponStats asset = ScriptableObject.CreateInstance<WeaponStats>();
        AssetDatabase.CreateAsset(asset, AssetDatabase.GenerateUniqueAssetPath("Assets/NewWeapon.asset"));
        AssetDatabase.SaveAssets();
        EditorUtility.FocusProjectWindow();
        Selection.activeObject = asset;
    }
}
