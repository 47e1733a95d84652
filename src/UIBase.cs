using UnityEngine;
/// <summary>
/// A panel: UIManager creates one by its class name, builds it with InitPanel and drives it through
/// the calls below.
/// </summary>
public abstract class UIBase : Object
{
    /// <summary>
    /// 界面初始化
    /// </summary>
    /// <param name="TargetUI"></param>
    public abstract void InitPanel(string TargetUI);
    /// <summary>
    /// 刷新界面
    /// </summary>
    public abstract void RefleshPanel();
    /// <summary>
    /// 更新
    /// </summary>
    public abstract void Update();
    /// <summary>
    /// 物力更行
    /// </summary>
    public abstract void FixedUpdate();
    /// <summary>
    /// 显示
    /// </summary>
    public abstract void Show();
    /// <summary>
    /// 隐藏
    /// </summary>
    public abstract void Hide();
    /// <summary>
    /// 界面销毁
    /// </summary>
    public abstract void Destroy();
}
