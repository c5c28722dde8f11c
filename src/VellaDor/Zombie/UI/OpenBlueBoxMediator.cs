/*
 * Plays the toolbox-opening animation that reveals a blueprint part, then hands off to the
 * ToolBoxPopupMediator's congratulations view. OnBuySpecialBox picks a random eligible room that
 * is missing parts, adds a random part it doesn't hold, and calls OpenOneBlueBox. OpenAllBlueBox
 * runs an alternate open-all sequence instead. Both start OpenBlueBoxRoutine and keep its
 * enumerator, so SkipItem_OnClick (a background tap or Escape) can stop it and jump to the final
 * state. The routine and GenerateBluePrintPart write partID, roomID, roomModel, blueprintFullPart,
 * isDuplicated and isUnlockFullFX, and the skip path reads them. A skip therefore shows whatever
 * the last started routine set.
 */
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Common;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
namespace VellaDor.Zombie.UI
{
    public class OpenBlueBoxMediator : EventMediator
    {
        #region Injection

        [Inject]
        public OpenBlueBoxView view { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModel { get; set; }
        [Inject]
        public IPlayerData playerData { get; set; }


        #endregion

        /// <summary>
        /// Enumerator of the running open routine, kept so the skip path can stop that exact
        /// instance.
        /// </summary>
        IEnumerator _OpenBlueBoxRoutine;

        /// <summary>
        /// Part being revealed. It is set on each single open and read by the skip path to build
        /// the sprite name and find the target slot.
        /// </summary>
        int partID;
        int roomID;
        /// <summary>
        /// Model of the room being opened. It is set only in the routine's single-part branch.
        /// </summary>
        IRoomData roomModel;
        /// <summary>
        /// Congratulations layout picked in the routine from the room's
        /// UnlockCondition.BlueprintNumber. A count of 0 selects partThree, and 4, 6 or 8 select
        /// the matching view.
        /// </summary>
        BluePrintPartView blueprintFullPart;
        tk2dUIItem skipItem;
        public GameObject SmallBluePrintFX;
        public GameObject FullBluePrintFX;
        /// <summary>
        /// Set by GenerateBluePrintPart: the very-high reward sound when the set becomes complete,
        /// the very-low one otherwise. It plays when the part reaches the congratulations view.
        /// </summary>
        SoundFxName printBoxCongratsSoundName;
        /// <summary>
        /// True when the revealed part was already owned. It is passed to the congratulations view
        /// and forces the small per-part FX.
        /// </summary>
        bool isDuplicated = false;
        /// <summary>
        /// True from routine start until the part lands or the open-all branch finishes. It gates
        /// skipping from both tap and Escape.
        /// </summary>
        bool isOpening;
        BigDouble bonusGas;
        int bonusDimond;
        int totalPart;
        /// <summary>
        /// Chooses how the skip path finishes: the single-part landing or the open-all hand-off.
        /// </summary>
        bool isOpenAll;
        /// <summary>
        /// True when this reveal completes the room's set. The full-set FX then plays instead of
        /// the small one, unless the part is a duplicate.
        /// </summary>
        bool isUnlockFullFX = false;
        /// <summary>
        /// Makes this instance retrievable through ServiceLocator.Get, routes background taps to
        /// skip, and listens for the special-box purchase event.
        /// </summary>
        public override void OnRegister()
        {
            skipItem = view.background.GetComponent<tk2dUIItem>();
            ServiceLocator.Set<OpenBlueBoxMediator>(this);
            skipItem.OnClick += SkipItem_OnClick;
            dispatcher.AddListener(GameEvent.BuySpecialBox, OnBuySpecialBox);
            roomWithMissingBluePrint = new List<int>();
            isOpening = false;
        }

        /// <summary>
        /// Recycles the FX objects from the previous reveal. The null checks cover the first open,
        /// before any FX exists.
        /// </summary>
        public void RecycleBluePrintFX()
        {
            if(SmallBluePrintFX != null)
                SmallBluePrintFX.Recycle();
            if (FullBluePrintFX != null)
                FullBluePrintFX.Recycle();
        }


        /// <summary>
        /// Filled by IsAvaiableRoomwithMissingBluePrint and read by OnBuySpecialBox for its random
        /// pick.
        /// </summary>
        List<int> roomWithMissingBluePrint = new List<int>();
        /// <summary>
        /// Rebuilds the candidate list and reports whether it is non-empty. A room qualifies when
        /// its ID is at most TotalRoomIDUnlocked + 1 and it holds fewer parts than its target: 3
        /// for IDs up to 9, otherwise UnlockCondition.BlueprintNumber. Example: with
        /// TotalRoomIDUnlocked 5, room 6 holding 2 parts qualifies and room 7 is skipped.
        /// </summary>
        public bool IsAvaiableRoomwithMissingBluePrint()
        {
            roomWithMissingBluePrint = new List<int>();
            for (int i = 0; i < roomViewModel.Count; i++)
            {
                if (roomViewModel[i].model.Info.ID > playerData.Detail.TotalRoomIDUnlocked + 1)
                {
                    continue;
                }
                if (roomViewModel[i].model.Info.ID <= 9)
                {
                    if (roomViewModel[i].model.BluePrint.TotalBluePrint < 3)
                    {
                        roomWithMissingBluePrint.Add(roomViewModel[i].model.Info.ID);
                    }
                }
                else
                {
                    if (roomViewModel[i].model.BluePrint.TotalBluePrint < roomViewModel[i].model.UnlockCondition.BlueprintNumber)
                    {
                        roomWithMissingBluePrint.Add(roomViewModel[i].model.Info.ID);
                    }
                }
            }


            if (roomWithMissingBluePrint.Count == 0)
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Awards one random missing part. The availability result is not checked here, so callers
        /// must ensure some room qualifies; with an empty list, index 0 is out of range.
        /// </summary>
        public void OnBuySpecialBox()
        {
            IsAvaiableRoomwithMissingBluePrint();
            int nextRoomID = roomWithMissingBluePrint[UnityEngine.Random.Range(0, roomWithMissingBluePrint.Count)];
            var nextRoom = roomViewModel.Find(e => e.model.Info.ID == nextRoomID);
            // Integer Random.Range excludes its maximum, so 4 yields parts 1 to 3 for rooms up to
            // ID 9, and BlueprintNumber + 1 yields 1 to BlueprintNumber above that.
            int maxNumberOfPart = 4;
            if (nextRoomID > 9)
            {
                maxNumberOfPart = nextRoom.model.UnlockCondition.BlueprintNumber + 1;
            }

            int nextPart = UnityEngine.Random.Range(1, maxNumberOfPart);
            // Rerolls until it draws a part the room doesn't already hold. The loop only exits if
            // at least one part in range is missing from Data.
            while (nextRoom.model.BluePrint.Data.Contains(nextPart))
            {
                nextPart = UnityEngine.Random.Range(1, maxNumberOfPart);
            }
            // The part is recorded on the model before any animation, so skipping the reveal still
            // keeps it.
            nextRoom.model.BluePrint.Data.Add(nextPart);
            Debugger.Log("Next part: " + nextPart + ":   RoomID " + nextRoomID);
            // Only rooms that currently have a view receive the per-room signal.
            if (nextRoom.view != null)
            {
                nextRoom.view.getOneBluePrintSignal.Dispatch(nextPart);
            }

            var toolBoxMediator = ServiceLocator.Get<ToolBoxPopupMediator>();
            toolBoxMediator.OpenPart(nextPart, nextRoom.model);

            OpenOneBlueBox(nextPart, nextRoomID);
        }

        /// <summary>
        /// Jumps to the end state of the running reveal. It stops the routine, closes and lowers
        /// the box, fades the background and plays the stored congratulations sound. Then it either
        /// shows the part landing in its slot (single open) or calls OpenAllBluePrintBox
        /// (open-all). The isOpening guard turns repeated taps or Escape presses into no-ops.
        /// </summary>
        void SkipItem_OnClick()
        {
            if (isOpening == false)
                return;
            isOpening = false;
            StopCoroutine(_OpenBlueBoxRoutine);
            var toolBoxMediator = ServiceLocator.Get<ToolBoxPopupMediator>();
            view.blueBoxUnityAnimator.SetBool("Open", false);
            view.blueBoxSpriteAnimator.Play("Close");
            view.blueBoxSpriteAnimator.StopAndResetFrame();
            view.blueBoxUnityAnimator.SetBool("Close", true);
            view.openAllAnim.SetActive(false);
            // Kills the rising tween before starting the drop so the two tweens don't compete.
            transform.DOKill();
            transform.DOLocalMoveY(-100f, 1.2f);
            view.background.DOKill();
            view.background.DOFade(0, 0.9f).OnComplete(() =>
            {
                view.background.gameObject.SetActive(false);
            });
            ServiceLocator.Get<ISoundEngine>().PlaySFX(printBoxCongratsSoundName);

            if (isOpenAll == false)
            {
                // Looked up before reparenting. The part ends under this slot's parent, so its
                // final move to the local origin lands it in the slot.
                Transform currentPartSprite = blueprintFullPart.GetPartByID(partID).transform.parent;
                view.bluePrintPart.transform.SetParent(transform);
                view.bluePrintPart.transform.localPosition = Vector3.down * 8f;
                view.bluePrintPart.SetSprite("blueprint_floor" + roomID.ToString("00") + "_part" + partID);
                view.bluePrintPart.gameObject.SetActive(true);
                view.bluePrintFx.gameObject.SetActive(false);
                view.bluePrintPart.transform.localScale = Vector3.one * 0.8f;
                view.bluePrintPart.transform.DOLocalMoveY(8f, 0.8f).SetEase(Ease.InElastic, 0.8f, 0.9f);

                view.bluePrintPart.transform.SetParent(currentPartSprite.transform);

                toolBoxMediator.OpenWithBluePrintBox(roomID, isDuplicated);
                toolBoxMediator.view.congratsObject.gameObject.SetActive(true);
                toolBoxMediator.view.congratsObject.ShowDuplicated(isDuplicated);

                blueprintFullPart.gameObject.SetActive(true);
                blueprintFullPart.SetMainPart(roomID);
                // Hides every slot, then reopens the owned parts other than the new one, which
                // appears only when its flight ends.
                for (int i = 0; i < blueprintFullPart.slotCollection.Count; i++)
                {
                    blueprintFullPart.slotCollection[i].gameObject.SetActive(false);
                }
                for (int i = 0; i < roomModel.BluePrint.Data.Count; i++)
                {
                    if (partID != roomModel.BluePrint.Data[i])
                    {
                        blueprintFullPart.OpenPart(roomModel.BluePrint.Data[i], roomID, true);
                    }
                }

                // Kills the Y tween started above so it doesn't compete with the move into the
                // slot.
                view.bluePrintPart.transform.DOKill();

                view.bluePrintPart.transform.DoFadeIncludeChildren(1, 0.2f);
                view.bluePrintPart.transform.DOScale(Vector3.one, 1).SetDelay(0.35f);

                // Start offset relative to the slot; the part then tweens to the slot's origin.
                view.bluePrintPart.transform.localPosition = new Vector3(9f, 33f, 0);
                view.bluePrintPart.transform.DOLocalMove(Vector3.zero, 0.6f).SetDelay(0.15f).SetEase(Ease.InElastic, 0.8f, 0.8f).OnComplete(() =>
                {
                    view.bluePrintFx.SetActive(false);
                    view.bluePrintPart.transform.DoFadeIncludeChildren(0, 0.2f);

                    // The small per-part FX plays unless this part is new and completes the set.
                    // In that case the full-set FX prepared by GenerateBluePrintPart is shown
                    // instead.
                    if (isUnlockFullFX == false || isDuplicated == true)
                    {
                        // Kept so RecycleBluePrintFX can release it on the next open.
                        SmallBluePrintFX = blueprintFullPart.OpenPartWithFX(partID, roomID, isDuplicated, true);
                    }
                    else
                    {
                        blueprintFullPart.OpenPart(partID, roomID, true);
                        FullBluePrintFX.SetActive(true);
                    }
                });
            }
            else
            {
                toolBoxMediator.OpenAllBluePrintBox(roomID);
            }


            // Disables the background collider so taps are ignored until the next routine enables
            // it again.
            skipItem.GetComponent<BoxCollider>().enabled = false;
        }

        /// <summary>
        /// Records the part, room and duplicate flag for the skip path, then starts the routine in
        /// single-part mode.
        /// </summary>
        public void OpenOneBlueBox(int partID, int roomID, bool isDuplicated = false)
        {
            this.partID = partID;
            this.roomID = roomID;
            this.isDuplicated = isDuplicated;
            _OpenBlueBoxRoutine = OpenBlueBoxRoutine(partID, roomID, isDuplicated);
            StartCoroutine(_OpenBlueBoxRoutine);
        }

        /// <summary>
        /// Stores the bonus values and starts the routine in open-all mode. That branch never reads
        /// the part ID, so whatever partID holds passes through unused.
        /// </summary>
        public void OpenAllBlueBox(int roomID, BigDouble gas, int diamond, int part)
        {
            this.roomID = roomID;
            bonusGas = gas;
            bonusDimond = diamond;
            totalPart = part;
            _OpenBlueBoxRoutine = OpenBlueBoxRoutine(partID, roomID, true, true);
            StartCoroutine(_OpenBlueBoxRoutine);
        }

        #region Routine
        /// <summary>
        /// Drives the reveal with timed waits. In the single-part branch it picks the layout and
        /// raises the box, opens it after 2 s, shows the part 1 s later, lifts it for 0.6 s, then
        /// closes and fades. After 1 more second (4.6 s in total) the part moves into its slot. In
        /// the open-all branch it raises the box, starts the open-all animation after 1 s, closes
        /// after 6 more, and after 1 s calls OpenAllBluePrintBox.
        /// </summary>
        IEnumerator OpenBlueBoxRoutine(int partID, int roomID, bool isDuplicated = false , bool isOpenAll = false)
        {
            this.isOpenAll = isOpenAll;
            isOpening = true;
            view.bluePrintFx.SetActive(false);
            this.isDuplicated = isDuplicated;
            // Per-run reset, so FX and flags from the previous reveal don't carry into this one.
            RecycleBluePrintFX();
            // Cleared before GenerateBluePrintPart recomputes it for this room; the open-all
            // branch leaves it false.
            isUnlockFullFX = false;
            view.bluePrintPart.transform.DOKill();

            ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.OpenToolBox);
            var toolBoxMediator = ServiceLocator.Get<ToolBoxPopupMediator>();
            if (!isOpenAll)
            {

                // Expects a room with this ID to exist. Its model is kept for the skip path.
                roomModel = roomViewModel.Find(e => e.model.Info.ID == roomID).model;

                if (roomModel.UnlockCondition.BlueprintNumber == 0)
                {
                    blueprintFullPart = toolBoxMediator.view.congratsObject.partThree;
                    GenerateBluePrintPart(roomModel, toolBoxMediator.view.congratsObject.partThree, partID);
                }
                else if (roomModel.UnlockCondition.BlueprintNumber == 4)
                {
                    blueprintFullPart = toolBoxMediator.view.congratsObject.partFour;
                    GenerateBluePrintPart(roomModel, toolBoxMediator.view.congratsObject.partFour, partID);

                }
                else if (roomModel.UnlockCondition.BlueprintNumber == 6)
                {
                    blueprintFullPart = toolBoxMediator.view.congratsObject.partSix;
                    GenerateBluePrintPart(roomModel, toolBoxMediator.view.congratsObject.partSix, partID);
                }
                else if (roomModel.UnlockCondition.BlueprintNumber == 8)
                {
                    blueprintFullPart = toolBoxMediator.view.congratsObject.partEight;
                    GenerateBluePrintPart(roomModel, toolBoxMediator.view.congratsObject.partEight, partID);
                }
                // Resolved now and used after the waits to reparent the flying part into its slot.
                Transform currentPartSprite = blueprintFullPart.GetPartByID(partID).transform.parent;
                view.background.gameObject.SetActive(true);
                view.bluePrintPart.gameObject.SetActive(false);
                view.blueBoxSpriteAnimator.GetComponent<tk2dSprite>().SetSprite("toolbox_anim_01");
                view.background.DOFade(1, 0.3f);
                // Starts below the screen and springs up to y = 10 over 1.2 s, then plays the open
                // animation.
                transform.localPosition = new Vector3(0, -100f, 0);
                transform.DOLocalMoveY(10f, 1.2f).SetEase(Ease.OutElastic, 0.6f, 0.9f).OnComplete(() =>
                {
                    view.blueBoxSpriteAnimator.Play("Open");
                });

                // From here on, a background tap can skip the reveal.
                skipItem.GetComponent<BoxCollider>().enabled = true;


                yield return new WaitForSeconds(2);

                view.blueBoxUnityAnimator.SetBool("Close", false);
                view.blueBoxUnityAnimator.SetBool("Open", true);
                // Parented to the box so it rises out of it. The sprite name pads the room ID to
                // two digits: room 7, part 2 gives blueprint_floor07_part2.
                view.bluePrintPart.transform.SetParent(transform);
                view.bluePrintPart.transform.DoFadeIncludeChildren(1, 0.2f);
                view.bluePrintPart.transform.localPosition = Vector3.down * 8f;
                view.bluePrintPart.SetSprite("blueprint_floor" + roomID.ToString("00") + "_part" + partID);


                yield return new WaitForSeconds(1);
                view.bluePrintPart.gameObject.SetActive(true);
                view.bluePrintPart.transform.localScale = Vector3.one * 0.8f;
                view.bluePrintPart.transform.DOLocalMoveY(8f, 0.6f).SetEase(Ease.InElastic, 0.8f, 0.9f);

                yield return new WaitForSeconds(0.6f);
                view.bluePrintFx.SetActive(true);

                view.blueBoxUnityAnimator.SetBool("Open", false);
                view.blueBoxSpriteAnimator.Play("Close");
                view.blueBoxUnityAnimator.SetBool("Close", true);
                view.background.DOKill();
                view.background.DOFade(0, 0.9f).OnComplete(() =>
                {
                    view.background.gameObject.SetActive(false);
                });
                yield return new WaitForSeconds(1);
                // Unity's SetParent keeps the world position by default, so the part then tweens
                // from where it is to the slot's origin.
                view.bluePrintPart.transform.SetParent(currentPartSprite.transform);
                ServiceLocator.Get<ISoundEngine>().PlaySFX(printBoxCongratsSoundName);
                // Scaled to 2 at the hand-off and tweened back to 1 after a 0.35 s delay.
                view.bluePrintPart.transform.localScale = Vector3.one * 2;

                toolBoxMediator.OpenWithBluePrintBox(roomID, isDuplicated);
                toolBoxMediator.view.congratsObject.gameObject.SetActive(true);
                toolBoxMediator.view.congratsObject.ShowDuplicated(isDuplicated);

                blueprintFullPart.gameObject.SetActive(true);
                blueprintFullPart.SetMainPart(roomID);
                for (int i = 0; i < blueprintFullPart.slotCollection.Count; i++)
                {
                    blueprintFullPart.slotCollection[i].gameObject.SetActive(false);
                }
                for (int i = 0; i < roomModel.BluePrint.Data.Count; i++)
                {
                    if (partID != roomModel.BluePrint.Data[i])
                    {
                        blueprintFullPart.OpenPart(roomModel.BluePrint.Data[i], roomID, true);
                    }
                }

                transform.DOLocalMoveY(-100f, 1.2f);
                view.bluePrintPart.transform.DOKill();
                view.bluePrintPart.transform.DoFadeIncludeChildren(1, 0.2f);
                view.bluePrintPart.transform.DOScale(Vector3.one, 1).SetDelay(0.35f);

                view.bluePrintPart.transform.DOLocalMove(Vector3.zero, 0.6f).SetDelay(0.15f).SetEase(Ease.InElastic, 0.8f, 0.8f).OnComplete(() =>
                {
                    // isOpening clears only when the part lands, so skipping still works during
                    // the final flight.
                    isOpening = false;
                    view.bluePrintFx.SetActive(false);
                    view.bluePrintPart.transform.DoFadeIncludeChildren(0, 0.2f);

                    if (isUnlockFullFX == false || isDuplicated == true)
                    {
                        SmallBluePrintFX = blueprintFullPart.OpenPartWithFX(partID, roomID, isDuplicated, true);
                    }
                    else
                    {
                        blueprintFullPart.OpenPart(partID, roomID, true);
                        FullBluePrintFX.SetActive(true);
                    }
                });
            }
            else
            {
                // Open-all branch: no part sprite is shown; the openAllAnim object plays for 6 s
                // instead.
                view.background.gameObject.SetActive(true);
                view.bluePrintPart.gameObject.SetActive(false);
                view.blueBoxSpriteAnimator.GetComponent<tk2dSprite>().SetSprite("toolbox_anim_01");
                view.background.DOFade(1, 0.3f);
                transform.localPosition = new Vector3(0, -100f, 0);
                transform.DOLocalMoveY(10f, 1.2f).SetEase(Ease.OutElastic, 0.6f, 0.9f).OnComplete(() =>
                {
                    view.blueBoxSpriteAnimator.Play("Open");
                });
                skipItem.GetComponent<BoxCollider>().enabled = true;


                yield return new WaitForSeconds(1);
                view.openAllAnim.SetActive(true);

                yield return new WaitForSeconds(6);


                view.blueBoxSpriteAnimator.Play("Close");
                view.background.DOKill();
                view.background.DOFade(0, 0.9f).OnComplete(() =>
                {
                    view.background.gameObject.SetActive(false);
                });
                yield return new WaitForSeconds(1);
                // Cleared before the hand-off, so a later skip can't run the hand-off a second
                // time.
                isOpening = false;
                toolBoxMediator.OpenAllBluePrintBox(roomID);

                transform.DOLocalMoveY(-100f, 1.2f);
                view.bluePrintFx.SetActive(false);
                view.openAllAnim.SetActive(false);
            }


            yield return null;
        }
        #endregion

        /// <summary>
        /// Decides whether this reveal completes the room's set and prepares the layout. The set is
        /// complete when TotalBluePrint equals 3 for IDs up to 9, or equals
        /// UnlockCondition.BlueprintNumber above that. On completion it prepares the full FX and
        /// the louder sound and opens no other parts. Otherwise it opens every owned part except
        /// nextPartID, so the new part arrives last. Example: BlueprintNumber 6, Data [1, 2, 5] and
        /// new part 5 open parts 1 and 2.
        /// </summary>
        internal void GenerateBluePrintPart(IRoomData roomData, BluePrintPartView partView, int nextPartID = 1)
        {
            isUnlockFullFX = (roomData.Info.ID <= 9) ? roomData.BluePrint.TotalBluePrint == 3 : roomData.BluePrint.TotalBluePrint == roomData.UnlockCondition.BlueprintNumber;
            if (isUnlockFullFX)
            {
                FullBluePrintFX = partView.ShowFullFX();
                printBoxCongratsSoundName = SoundFxName.ShowRewardOfWheelVeryhigh;
            }
            else
            {
                printBoxCongratsSoundName = SoundFxName.ShowRewardOfWheelVerylow;
            }

            for (int i = 0; i < roomData.BluePrint.Data.Count; i++)
            {
                if (nextPartID != roomData.BluePrint.Data[i] && isUnlockFullFX == false)
                {
                    partView.OpenPart(roomData.BluePrint.Data[i], roomData.Info.ID, true);
                }
            }
        }

        /// <summary>
        /// Escape acts like tapping the background, but only while a reveal is running.
        /// </summary>
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (isOpening)
                    SkipItem_OnClick();
            }
        }

    }
}
