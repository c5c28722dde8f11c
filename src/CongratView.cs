/*
 * Switches a blueprint reward panel between three layouts (a new-part layout, a duplicated-part
 * layout and an open-all summary) and fills in the reward labels. ShowDuplicated and ShowOpenAll
 * toggle the same group of objects. Both also flip the confirm button between the awesome icon
 * with its localized text and the OK icon. InitDuplicatedPart only writes labels, so it does not
 * depend on which layout is showing.
 */
using VellaDor.Utils;

using UnityEngine;

using TMPro;
using VellaDor.Zombie.Model;

public class CongratView : MonoBehaviour
{
    public GameObject bluePrintFull;
    public BluePrintPartView partThree;
    public BluePrintPartView partFour;
    public BluePrintPartView partSix;
    public BluePrintPartView partEight;
    public Transform bluePrintPartSlot;
    public tk2dTextMesh lbPartInfo;
    public tk2dTextMesh lbDuplicatedGas;
    public tk2dTextMesh lbDuplicatedDiamond;
    public GameObject DuplicatedObj;
    public GameObject NewPartObj;
    public GameObject OpenAll;

    public tk2dBaseSprite awesomeIcon;
    public tk2dBaseSprite okIcon;
    public tk2dTextMesh awesomeText;
    public tk2dTextMesh lbtotalDuplicateGas;
    public tk2dTextMesh lbtotalDuplicateDiamond;
    public TextMeshPro lbtotalPart;
    public TextMeshPro lbtotalDuplicatePart;

    /// <summary>
    /// The true branch leaves OpenAll and bluePrintFull as they are. Only the false branch hides
    /// OpenAll, shows the full blueprint and resets the awesome sprite.
    /// </summary>
    public void ShowDuplicated (bool show)
    {
        if (show) {
            NewPartObj.SetActive(false);
            DuplicatedObj.SetActive(true);
            awesomeText.text = I2.Loc.ScriptLocalization.Get("TID_BTN_OK");
            awesomeIcon.gameObject.SetActive(false);
            okIcon.gameObject.SetActive(true);
        } else {
            OpenAll.SetActive (false);
            bluePrintFull.SetActive(true);
            awesomeText.text = I2.Loc.ScriptLocalization.Get("TID_TEXT_AWESOME");
            awesomeIcon.SetSprite(IconName.Awesome);
            NewPartObj.SetActive(true);
            DuplicatedObj.SetActive(false);
            awesomeIcon.gameObject.SetActive(true);
            okIcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides both part layouts and the full blueprint, shows the open-all summary and switches the
    /// confirm button to its OK form.
    /// </summary>
    public void ShowOpenAll ()
    {
        NewPartObj.SetActive(false);
        DuplicatedObj.SetActive(false);
        OpenAll.SetActive (true);
        bluePrintFull.SetActive(false);
        awesomeText.text = I2.Loc.ScriptLocalization.Get("TID_BTN_OK");
        awesomeIcon.gameObject.SetActive(false);
        okIcon.gameObject.SetActive(true);
    }

    /// <summary>
    /// Gas arrives as already formatted text and is shown verbatim; the per-item labels get a
    /// leading plus sign and the totals do not.
    /// </summary>
    public void InitDuplicatedPart (int diamond, string gas, int part = 0)
    {
        lbDuplicatedDiamond.text = "+" + diamond.ToString();
        lbDuplicatedGas.text = "+" + gas;
        lbtotalDuplicateDiamond.text = diamond.ToString();
        lbtotalDuplicateGas.text = gas;
        lbtotalPart.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_14"), part);
        // The duplicate-part count is diamond halved with integer division, so 7 diamonds shows 3
        // parts and 1 diamond shows 0.
        lbtotalDuplicatePart.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_13"), diamond / 2);
    }
}
