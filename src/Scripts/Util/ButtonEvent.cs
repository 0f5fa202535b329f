/*
 * Runs the assigned onClick delegate when this object's collider gets a mouse press.
 */
using UnityEngine;
/**
 * 作用：鼠标点击事件
 * */
public class ButtonEvent : MonoBehaviour
{
    /**
    * 委托：子类和父类进行传递参数  
    */
    public delegate void OnClick();
    public OnClick onClick;
    private void OnMouseDown()
    {
        // onClick must be assigned before any click, because invoking an unset delegate throws.
        onClick();
    }
}
