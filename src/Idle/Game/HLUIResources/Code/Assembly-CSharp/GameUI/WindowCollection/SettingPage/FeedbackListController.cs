/*
 * Fills the tips label with the language text for "Feedback_Tips" when Inite is called.
 */
using UnityEngine;

public class FeedbackListController : MonoBehaviour
{
    [SerializeField] private UILabel LabFeedbackTips;

    public void Inite()
    {
        LabFeedbackTips.text = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Feedback_Tips");
    }
}
