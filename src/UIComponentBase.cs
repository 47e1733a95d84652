using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// A widget on a panel, built from its own prefab under a parent or taken from an object that
/// already stands there.
/// </summary>
public abstract class UIComponentBase : Object
{
    //组件物体
    protected GameObject ThisComponent;
    //组件上的所有物体
    protected Dictionary<string, GameObject> Memebers;
    //组件状态
    protected bool ComponentState;
    /// <summary>
    /// 设置数据
    /// </summary>
    protected abstract void ComponentInfor();
    /// <summary>
    /// 初始化组件
    /// </summary>
    public abstract void ComponentInit(Transform Parent, bool IsCreat = true, Transform CurrentComponent = null);
    /// <summary>
    /// 创建新组件
    /// </summary>
    protected abstract void CreatComponent(Transform Parent);
    /// <summary>
    /// 使用已有物体
    /// </summary>
    protected abstract void GetComponent(Transform Parent, Transform CurrentComponent);
    /// <summary>
    /// 刷新组件
    /// </summary>
    public abstract void RefleshComponent(params object[] Data);
    /// <summary>
    /// 更新
    /// </summary>
    public abstract void Update();
    /// <summary>
    /// 固定时间更新
    /// </summary>
    public abstract void FixedUpdate();
    /// <summary>
    /// 获取组件状态
    /// </summary>
    public abstract bool GetComponentState();
    /// <summary>
    /// 显示组件
    /// </summary>
    public abstract void ShowComponent();
    /// <summary>
    /// 隐藏组件
    /// </summary>
    public abstract void HideComponent();
    /// <summary>
    /// 销毁组件
    /// </summary>
    public abstract void DestroyComponent();
}
