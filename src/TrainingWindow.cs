/*
 * Full-screen modal list of trainable supervisors, ordered by a weighted sort and re-sorted after
 * every level-up. Items are rendered virtually from _lstSupervisorId, and clicking an item asks it
 * to level up. Level-up messages received while the window is open are split into first unlocks
 * and later level-ups. Both lists are broadcast when the window is disposed, so the lobby can play
 * the matching effects afterwards.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using FairyGUI;
using UI.Lobby;
using UnityEngine;

public class TrainingWindow : WindowExtend
{
    /// <summary>
    /// The window's own array of ids, reordered in place by SortItem; a list index maps directly to
    /// an entry here.
    /// </summary>
    int[] _lstSupervisorId;

    List<int> _lstUnlockWhileOpen = new List<int>();
    List<int> _lstUpWhileOpen = new List<int>();
    UITrainingFrame _uiPanel;

    public TrainingWindow()
    {
        useModal = true;
        closeWhenEscape = true;
        fitType = FitScreen.FullScreen;
        fadeInType = FadeInType.DownIn;
        fadeInEase = EaseType.SineIn;
        fadeInDuration = 0.3f;
        fadeOutType = FadeOutType.DownOut;
        fadeOutEase = EaseType.SineOut;
        fadeOutDuration = 0.3f;
    }

    public override void Dispose()
    {
        ReleaseControl();
        _uiPanel = null;
        if (_lstUnlockWhileOpen.Count > 0)
        {
            // Sent only on dispose, so effects for everything unlocked during this visit play
            // together after the window closes.
            Message.Send(MsgType.LOBBY_SUPERVISOR_PLAY_BRITH, _lstUnlockWhileOpen);
        }
        _lstUnlockWhileOpen = null;
        if (_lstUpWhileOpen.Count > 0)
        {
            Message.Send(MsgType.LOBBY_SUPERVISOR_PLAY_LV_UP, _lstUpWhileOpen);
        }
        _lstUpWhileOpen = null;

        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        _uiPanel = contentPane as UITrainingFrame;
        InitView();
        InitControl();
        Message.Send(MsgType.LOBBY_TRAINING_OPENED, null);
    }

    void InitView()
    {
        _lstSupervisorId = new int[TrainingInfoSet.FetchIdLst().Count];
        TrainingInfoSet.FetchIdLst().CopyTo(_lstSupervisorId);
        _uiPanel.lstTraining.itemRenderer = OnItemRender;
        SortItem();
    }

    void InitControl()
    {
        _uiPanel.btnClose.onClick.Add(OnBackClick);
        _uiPanel.lstTraining.onClickItem.Add(OnItemClick);
        Message.AddListener(MsgType.LOBBY_SUPERVISOR_LV_UP, OnSupervisorLvUp);
        Message.AddListener(MsgType.GUIDE_REQ_TRAINING_MANUALLY, OnReqGuideUnlock);
    }

    void ReleaseControl()
    {
        Message.RemoveListener(MsgType.GUIDE_REQ_TRAINING_MANUALLY, OnReqGuideUnlock);
        Message.RemoveListener(MsgType.LOBBY_SUPERVISOR_LV_UP, OnSupervisorLvUp);
    }

    void OnSupervisorLvUp(object obj)
    {
        int id = (int)obj;
        // Level 1 counts as a first unlock, since a supervisor with no earlier level is at level
        // 0.
        if (GameModel.instHack.FetchSupervisor(id).lv == 1) //无此前等级默认0
        {
            _lstUnlockWhileOpen.Add(id);
        }
        else if (_lstUpWhileOpen.IndexOf(id) == -1)
        {
            _lstUpWhileOpen.Add(id);
        }
        SortItem();
        // After re-sorting, index 0 holds the top-ranked supervisor, which is the one passed to
        // the ad prompt.
        DevourerUtil.TryOpenAdPromot(GameModel.inst.FetchSupervisor(_lstSupervisorId[0]));
    }

    void OnReqGuideUnlock(object obj)
    {
        var firstSupervisorItem = _uiPanel.lstTraining.GetChildAt(0) as UITrainingItem;
        // The guide points at the first row only while that row's level-up button is enabled.
        if (firstSupervisorItem != null && firstSupervisorItem.btnLvUp.enabled)
        {
            GuideUtil.TryShowClkGuide(firstSupervisorItem);
        }
    }

    void OnBackClick(EventContext context)
    {
        Close();
    }

    void OnItemRender(int index, GObject item)
    {
        (item as UITrainingItem).InitInfo(_lstSupervisorId[index]);
    }

    void OnItemClick(EventContext context)
    {
        (context.data as UITrainingItem).Try2LvUp();
    }

    void SortItem()
    {
        // Higher total weight sorts first, and ties fall back to ascending id. Each side gets +10
        // for having a devourer, +1 for being cheaper, +100 on equal cost for a devourer without a
        // supervisor, and +1000 when its cost is above -1. Example: a costs 50 with a devourer and
        // b costs -1 without one; a scores 10+1000=1010, b scores 1 for being cheaper, so a comes
        // first.
        Array.Sort(_lstSupervisorId, (a, b) =>
        {
            BigInteger costA = SupervisorUtil.FetchCurCost(a);
            BigInteger costB = SupervisorUtil.FetchCurCost(b);
            int lvWeightA = 0;
            int lvWeightB = 0;
            if (GameModel.instHack.HasDevourer(a))
                lvWeightA += 10;
            if (GameModel.instHack.HasDevourer(b))
                lvWeightB += 10;

            if (costA > costB)
            {
                lvWeightB++;
            }
            else if (costA < costB)
            {
                lvWeightA++;
            }
            else
            {
                if (GameModel.instHack.HasDevourer(a) && !GameModel.inst.HasSupervisor(a))
                    lvWeightA += 100;
                if (GameModel.instHack.HasDevourer(b) && !GameModel.instHack.HasSupervisor(b))
                    lvWeightB += 100;
            }

            if (costA > -1)
                lvWeightA += 1000;

            if (costB > -1)
                lvWeightB += 1000;

            if (lvWeightA == lvWeightB)
                return a.CompareTo(b);
            return lvWeightB.CompareTo(lvWeightA);
        });
        // Setting the count refreshes the list, which re-runs OnItemRender against the new order.
        _uiPanel.lstTraining.numItems = _lstSupervisorId.Length;
    }
}
