/*
 * Keeps a ranked table of names and scores, seeded by the constructor with ten placeholder
 * entries, and saves it as "highscores.xml" inside a storage container on the given device.
 * LoadContent replaces the table with the saved file when one exists, and UnloadContent writes the
 * current table back, overwriting any earlier file. IsHighScore, AddHighScore and GetRank each
 * scan the top ten entries from the top and stop at the first entry the score strictly beats. The
 * three scans index positions 0 to 9, so the table must hold at least ten entries.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Braravo
{
    public class HighScores
    {
        // Fields

        /// <summary>
        /// List of the high scores.
        /// </summary>
        private List<HighScore> highScores;

        /// <summary>
        /// The storage device to use.
        /// </summary>
        private StorageDevice device;

        /// <summary>
        /// The high score container name.
        /// </summary>
        private string containerName;

        /// <summary>
        /// Gets the high score at the specified index.
        /// </summary>
        /// <value>The high score.</value>
        /// <param name="i">The index.</param>
        public HighScore this[int i]
        {
            get { return highScores[i]; }
        }

        /// <summary>
        /// Gets the high scores device.
        /// </summary>
        /// <value>The device.</value>
        public StorageDevice Device
        {
            get { return device; }
        }

        /// <summary>
        /// Gets the high score container's name.
        /// </summary>
        /// <value>The name of the container.</value>
        public string ContainerName
        {
            get { return containerName; }
        }

        // Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Braravo.HighScores"/> class.
        /// </summary>
        /// <param name="device">The StorageDevice to save the high scores on.</param>
        /// <param name="containerName">The high scores' container name.</param>
        public HighScores(StorageDevice device, string containerName)
        {
            highScores = new List<HighScore>(10);

            this.device = device;
            this.containerName = containerName;

            for (int i = 0; i < 10; i++)
            {
                HighScore hs = new HighScore();
                hs.name = "Player " + (i + 1);
                // Seed scores run from 1000 for i = 0 down to 100 for i = 9, so a fresh table is
                // already sorted from highest to lowest.
                hs.score = (10 - i) * 100;

                highScores.Add(hs);
            }
        }

        public void LoadContent()
        {
            // The container is opened for the length of this call and disposed at the end of it.
            StorageContainer container = device.OpenContainer(containerName);

            string path = Path.Combine(container.Path, "highscores.xml");
            
            if (File.Exists(path))
            {
                FileStream stream = File.Open(path, FileMode.Open);

                XmlReaderSettings settings = new XmlReaderSettings();
                // With no resolver, the reader does not fetch external resources that the file
                // refers to.
                settings.XmlResolver = null;
                XmlReader reader = XmlReader.Create(stream, settings);

                XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<HighScore>));
                // The loaded list replaces the whole table, so the placeholder entries are
                // dropped.
                highScores = xmlSerializer.Deserialize(reader) as List<HighScore>;

                reader.Close();
                stream.Close();
            }

            container.Dispose();
        }

        public void UnloadContent()
        {
            StorageContainer container = device.OpenContainer(containerName);

            string path = Path.Combine(container.Path, "highscores.xml");

            // FileMode.Create truncates an existing file, so the whole table is rewritten on every
            // save.
            FileStream stream = File.Open(path, FileMode.Create);

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<HighScore>));
            xmlSerializer.Serialize(stream, highScores);

            stream.Close();

            container.Dispose();
        }

        public bool IsHighScore(int score)
        {
            for(int i = 0; i < 10; i++)
            {
                // The comparison is strict, so a tie does not count. With the seed table, a score
                // of 100 is not a high score but 101 is.
                if (score > highScores[i].score)
                    return true;
            }

            return false;
        }

        public void AddHighScore(string name, int score)
        {
            for (int i = 0; i < 10; i++)
            {
                if (score > highScores[i].score)
                {
                    HighScore hs = new HighScore();
                    hs.name = name;
                    hs.score = score;
                    
                    // Inserting shifts the lower entries down and briefly leaves eleven entries;
                    // RemoveAt(10) then drops the one pushed off the end. For example, 550 beats
                    // 500 at index 5, lands there, and the old 100 is removed.
                    highScores.Insert(i, hs);
                    highScores.RemoveAt(10);

                    break;
                }
            }
        }

        public string GetRank(int score)
        {
            int rank = 0;
            for (int i = 0; i < 10; i++)
            {
                if(score > highScores[i].score)
                {
                    // The rank is one-based. It stays 0 when no entry is beaten, which falls to
                    // the empty-string default. Call this before AddHighScore for the same score,
                    // because afterwards the inserted entry ties the score and is skipped.
                    rank = i+1;
                    break;
                }
            }

            switch (rank)
            {
                case 1: return "1st";
                case 2: return "2nd";
                case 3: return "3rd";
                case 4: return "4th";
                case 5: return "5th";
                case 6: return "6th";
                case 7: return "7th";
                case 8: return "8th";
                case 9: return "9th";
                case 10: return "10th";
                default: return "";
            }
        }
    }
}
