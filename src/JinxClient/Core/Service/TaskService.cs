using UnityEngine;

public class TaskService
{
    public static readonly TaskService SharedTaskService = new TaskService();

    /// <summary>The object the task system runs on; none in this part of the game.</summary>
    private GameObject taskObj;

    public GameObject GetObj()
    {
        return taskObj;
    }
}
