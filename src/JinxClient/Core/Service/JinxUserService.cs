/*
 * Deletes the PlayerPrefs key of FunctionOpenService's opened-function list.
 */
using UnityEngine;

public class JinxUserService
{
    public void DeleteUserPlayerprefsOpenKey()
    {
        PlayerPrefs.DeleteKey(FunctionOpenService.OPEN_KEY);
    }
}
