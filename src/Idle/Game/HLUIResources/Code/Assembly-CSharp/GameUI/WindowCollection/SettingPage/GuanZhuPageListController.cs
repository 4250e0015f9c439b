/*
 * Keeps the follow callback when shown and runs it when follow fires.
 */
using System;
using UnityEngine;

public class GuanZhuPageListController : MonoBehaviour
{
    private Action mOnFollow;

    public void ShowGuanZhuWindows(Action onFollow)
    {
        mOnFollow = onFollow;
    }

    private void ClickFollow()
    {
        mOnFollow?.Invoke();
    }
}
