/*
 * Shows a toast through the single ToastView. On first use it instantiates the Prefabs/Toast
 * resource, adding a ToastView if the prefab lacks one.
 */
using UnityEngine;

/// <summary>
/// 主要在短时间内显示提示通知，显示特定的命令，比如下载过程中显示提示下载失败等
/// 玩家无法进行任何操作
/// </summary>
public class ToastUtils
{
    private static string _toastPrefabLocation = "Prefabs/Toast";

    private static ToastView _toastView;

    /// <summary>
    /// 显示messenger
    /// </summary>
    public static void ShowToast(string text)
    {
        _toastView = ToastView.Instance;
        if (_toastView == null)
        {
            GameObject toastPrefab = Resources.Load<GameObject>(_toastPrefabLocation);
            // If the prefab is missing from Resources, Resources.Load returns null and Instantiate
            // throws.
            GameObject toastObject = GameObject.Instantiate(toastPrefab);
            ToastView toast = toastObject.GetComponent<ToastView>();
            if (toast == null)
            {
                toast = toastObject.AddComponent<ToastView>();
            }
            _toastView = toast;
        }
        if (_toastView != null)
        {
            _toastView.ShowText(text);
        }
    }
}
