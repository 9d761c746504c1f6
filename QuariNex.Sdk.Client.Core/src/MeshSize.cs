using System;

namespace QuariNex.Sdk.Client.Core
{
    /// <summary>
    /// Class for Mesh Size information
    /// </summary>
    public class MeshSize
    {
        public MeshSize() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="MeshSize"/> class.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="meshWidth">Width of the mesh.</param>
        /// <param name="meshHeight">Height of the mesh.</param>
        public MeshSize(int x, int y, double meshWidth, double meshHeight)
        {
            MeshX = x;
            MeshY = y;
            MeshWidth = meshWidth;
            MeshHeight = meshHeight;
        }

        /// <summary>
        /// Gets or sets the mesh X.
        /// </summary>
        /// <value>The mesh X.</value>
        public int MeshX { get; set; }

        /// <summary>
        /// Gets or sets the mesh Y.
        /// </summary>
        /// <value>The mesh Y.</value>
        public int MeshY { get; set; }

        /// <summary>
        /// Gets or sets the width of the mesh.
        /// </summary>
        /// <value>The width of the mesh.</value>
        public double MeshWidth { get; set; }

        /// <summary>
        /// Gets or sets the height of the mesh.
        /// </summary>
        /// <value>The height of the mesh.</value>
        public double MeshHeight { get; set; }

        /// <summary>
        /// Compares this instance with the provided one.
        /// </summary>
        /// <param name="compareObject">an instance of the <see cref="MeshSize"/> class.</param>
        /// <returns><c>true</c>if the size values are equal, false otherwise.</returns>
        public Boolean Equals(MeshSize compareObject)
        {
            if(compareObject.MeshHeight == this.MeshHeight && 
                compareObject.MeshWidth == this.MeshWidth &&
                compareObject.MeshX == this.MeshX && 
                compareObject.MeshY == this.MeshY)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
