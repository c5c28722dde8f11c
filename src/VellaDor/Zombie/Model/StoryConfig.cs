using System.Collections.Generic;
using VellaDor.Zombie.Tutorial;

namespace VellaDor.Zombie.Model
{
    /// <summary>
    /// The tutorial stories, read from the story config data.
    /// </summary>
    public class StoryConfig
    {
        public List<Story> Config { get; set; }
    }

    /// <summary>
    /// One story: the conversation lines shown one by one.
    /// </summary>
    public class Story
    {
        public StoryName Name { get; set; }
        public List<Conversation> Data { get; set; }
    }

    public class Conversation
    {
        /// <summary>
        /// Localization term of the line.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Suffix of the speaker's sprite name.
        /// </summary>
        public string Character { get; set; }
    }
}
