/*
 * Fills a weapon description popup from config tables. Refresh looks up a weapon's star level,
 * name and introduction, plus its skill when one is set, and joins them into one rich-text string;
 * RefreshDes sets any given text directly. The close button destroys the parent object, which
 * removes the whole popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class UIWeaponDesBoard : MonoBehaviour
{
    private Button closeBtn;
    private Text desTxt;
    /// <summary>
    /// Reused across Refresh calls and cleared by setting Length to 0. Awake must run before
    /// Refresh, or the builder is still null.
    /// </summary>
    StringBuilder builder;
    void Awake()
    {
        builder = new StringBuilder();
        closeBtn = transform.Find("PanelBg/shopSuccess/CloseButton").GetComponent<Button>();
        desTxt = transform.Find("PanelBg/shopSuccess/buySuccessText").GetComponent<Text>();
        closeBtn.onClick.AddListener(delegate(){
            DestroyImmediate(transform.parent.gameObject);
        });
    }

    public void Refresh(string dataID)
    {
        int star = wpnConfig.Instance().getIntById(dataID, "highest_star");
        string name = wpnConfig.Instance().getById(dataID, "wpn_name");
        string des = wpnConfig.Instance().getById(dataID, "wpn_introduce");
        builder.Length = 0;
        // With star 5, name N and introduction D, the text reads as an orange "5星品质" label, two
        // spaces and N, then D in grey on the next line.
        builder.Append("<color=#FFA300>");
        builder.Append(star.ToString());
        builder.Append("星品质</color>");
        builder.Append("  ");
        builder.Append(name);
        builder.Append("\n<color=#AFAFAF>");
        builder.Append(des);
        builder.Append("</color>");

        //技能
        int skillID = wpnConfig.Instance().getIntById(dataID, "skill_ID");
        // A skill ID of 0 or less means the weapon has no skill, so the skill block is left out.
        if (skillID > 0)
        {
            string skillDes = SkillConfig.Instance().getById(skillID.ToString(), "skill_describe");
            string skillname = SkillConfig.Instance().getById(skillID.ToString(), "skill_name");


            builder.Append("\n\n<color=#FFA300>技能</color>  ");
            builder.Append(skillname);
            builder.Append("\n<color=#AFAFAF>");
            builder.Append(skillDes);
            builder.Append("</color>");
        }
        desTxt.text = builder.ToString();

    }

    public void RefreshDes(string des)
    {
        desTxt.text = des;
    }
}
