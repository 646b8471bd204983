/*
 * Entry point. Before the game starts, it writes a default Enemy as indented XML to enemysss.xml
 * with the content pipeline's IntermediateSerializer. It then runs the game and disposes it when
 * Run returns.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GameObjects;
using UnitLibrary;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Intermediate;
using System.Xml;

namespace PrototypeGame
{
    static class Program
    {
        /// <summary>
        /// The main entry for the application
        /// </summary>
        static void Main(string[] args)
        {
            
            Enemy e = new Enemy();

            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.Indent = true;

            // The relative path puts the file in the working directory and overwrites it each
            // launch. The using block closes the writer, so the XML is complete before the game
            // starts.
            using (XmlWriter writer = XmlWriter.Create("enemysss.xml", xmlSettings))
                IntermediateSerializer.Serialize<Enemy>(writer, e , null); 
            
            
            
            using (PrototypeGame game = new PrototypeGame())
            {
                game.Run();
            }
        }
    }
}
