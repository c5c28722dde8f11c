/*
 * Lets callers assign three int-taking callbacks and a StoryConfig, initialise, and show a story
 * by StoryName. It also exposes the current Story and conversation index for reading.
 */
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Service;
using UnityEngine;
using VellaDor.Zombie.UI;
using System;

namespace VellaDor.Zombie.Tutorial
{
    public interface IGameStory
    {
        System.Action<int> OnStartMission { get; set; }
        System.Action<int> OnEndMission { get; set; }
        System.Action<int> OnNextStory { get; set; }
        StoryConfig StoryData { get; set; }
        void Init();
        void ShowStory(StoryName name);
        Story CurrentStory { get; }
        int CurrentConversationIndex { get; }
    }
}
