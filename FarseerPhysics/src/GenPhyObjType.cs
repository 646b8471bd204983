using System.Collections.Generic;
using System.Linq;

namespace FarseerGames.FarseerPhysics
{
    /// <summary>
    /// The types of body that can be generated from a Texture
    /// </summary>
    public enum GenPhyObjType
    {
        /// <param name="Ball">Use an Ellipse Line Strip to make a ball</param>
        Ball = 0,

        /// <param name="Box">Create a box from Line Strip</param>
        Box = 1,

        /// <param name="FromTexture">Create a body from a List of vertices plucked from the Texture</param>
        FromTexture = 2
    }
}
