/*
 * Plays a level's dialogue only once. ShowStory gathers every story row whose level matches, shows
 * a shared panel and steps through the lines on clicks of its close button. After the last line it
 * runs the caller's callback and sets a PlayerPrefs flag, so that level's story is skipped later;
 * with no rows or the flag already set, the callback runs at once. showType picks a DOTween
 * typewriter mode (1) or an instant-text mode (2, the value set here).
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class StoryManager : SingletonCS<StoryManager>

{
    GameObject uiStoryGo;
    Image headImage;
    Text contentText;
    Button CloseButton;
    /// <summary>
    /// Typewriter mode only: it rises when a line finishes typing or is clicked, and a value of 1
    /// means the line is fully shown.
    /// </summary>
    int click;
    List<int> storyIDList = new List<int>();
    public float TextTime = 0.1f;
    public bool IshaveStory = false;
    int showType = 2;

    //关卡结束检查
    public void ShowStory(int level,Action call)
    {
        // The list is rebuilt for every call, so lines left over from an earlier level are
        // dropped.
        storyIDList.Clear();
        for (int i = 0; i < story.Instance().num(); i++)
        {
            int levelNum = story.Instance().getInt(i, "level");
            if (levelNum == level)
            {
                storyIDList.Add(story.Instance().getInt(i, "ID"));
            }
        }
        if (storyIDList.Count > 0 &&  PlayerPrefs.GetInt("story_level"+level.ToString(),0)==0)
        {
            IshaveStory = true;
            ShowUI();
            // Clears the handler from the previous call so that only this level's callback and
            // list are used.
            CloseButton.onClick.RemoveAllListeners();
            if (showType == 1)
            {
                RefreshUI(id: storyIDList[0]);
                CloseButton.onClick.AddListener(() =>
                {
                    // The first click during typing reveals the whole line; the next click
                    // advances. If typing had already finished, the tween's own increment makes
                    // this click 2, so it advances at once.
                    click++;
                    if (click == 1)
                    {
                        ShowAllText(storyIDList[0]);
                    }
                    else
                    {
                        click = 0;
                        storyIDList.RemoveAt(0);
                        if (storyIDList.Count > 0)
                        {
                            RefreshUI(id: storyIDList[0]);
                        }
                        else
                        {
                            // The callback runs before the flag is saved and before the panel is
                            // hidden.
                            call();
                            PlayerPrefs.SetInt("story_level" + level.ToString(), 1);
                            uiStoryGo.SetActive(false);
                        }
                    }
                }
            );
            }
            else
            {
                RefreshUINoDotween(id: storyIDList[0]);
                CloseButton.onClick.AddListener(() =>
                {
                    storyIDList.RemoveAt(0);
                    if (storyIDList.Count > 0)
                    {
                        RefreshUINoDotween(id: storyIDList[0]);
                    }
                    else
                    {
                        call();
                        PlayerPrefs.SetInt("story_level" + level.ToString(), 1);
                        uiStoryGo.SetActive(false);
                    }
                });
            }
        }
        else
        {
            call();
        }
    }

    void ShowUI()
    {
        // The panel is created once and reused; later calls only reactivate it.
        if (uiStoryGo == null)
        {
            uiStoryGo = UnityEngine.Object.Instantiate(Resources.Load("common/UIStory")) as GameObject;
            uiStoryGo.transform.localScale = Vector3.one;
            headImage = uiStoryGo.transform.Find("Canvas/HeadImage").GetComponent<Image>();
            contentText = uiStoryGo.transform.Find("Canvas/ContentText").GetComponent<Text>();
            CloseButton = uiStoryGo.transform.Find("Canvas/CloseButton").GetComponent<Button>();
        }
        uiStoryGo.SetActive(true);
    }

    void RefreshUI(int id)
    {
        string headStr = "StoryUI/" + story.Instance().getById(id.ToString(), "people");
        headImage.sprite = Resources.Load(headStr, typeof(Sprite)) as Sprite;
        headImage.SetNativeSize();
        // Pauses any line still typing so the old tween does not keep writing into the text.
        contentText.DOPause();
        contentText.text = string.Empty;
        string context = story.Instance().getById(id.ToString(), "dialogue");
        // Typing time grows with length. Example: 20 characters at TextTime 0.1 take 2 s.
        contentText.DOText(context, context.Length * TextTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            click++;
        });
    }

    void RefreshUINoDotween(int id)
    {
        string headStr = "StoryUI/" + story.Instance().getById(id.ToString(), "people");
        headImage.sprite = Resources.Load(headStr, typeof(Sprite)) as Sprite;
        headImage.SetNativeSize();
        string context = story.Instance().getById(id.ToString(), "dialogue");
        contentText.text = context;
    }


    /// <summary>
    /// Pauses the typing tween and shows the full line at once.
    /// </summary>
    void ShowAllText(int id)
    {
        contentText.DOPause();
        string context = story.Instance().getById(id.ToString(), "dialogue");
        contentText.text = context;
    }
}
