using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Windows.Forms
{
	/// <summary>
	/// When Instancing this object, the current clip is saved in memory
	/// and a new clip is generated (Old Path + given path = "Intersection")
	/// When this instance is disposed the original clip is restored.
	/// </summary>
	public class UseClipping : IDisposable
	{
		private Graphics _g;
		private Region _old;
		private Region _new;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="g"></param>
		/// <param name="path"></param>
		public UseClipping( Graphics g, GraphicsPath path )
		{
			// The saved clip is cloned before Intersect so the region restored later keeps its
			// original shape. The new clip can only shrink the old one.
			_g = g;

			//Save previous clip
			_old = g.Clip;

			//Clone it
			Region clip = _old.Clone();

			//Add in path
			clip.Intersect( path );

			//Set new clip
			_g.Clip = _new = clip;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="g"></param>
		/// <param name="region"></param>
		public UseClipping( Graphics g, Region region )
		{
			_g = g;

			//Save previous clip
			_old = g.Clip;

			//Clone it
			Region clip = _old.Clone();
			
			//Add in region
			clip.Intersect( region );

			//Set new clip
			_g.Clip = _new = clip;
		}

		/// <summary>
		/// Terminates Clipping
		/// </summary>
		public void Dispose()
		{
			// Assigns the saved region back, then frees both regions (the Graphics keeps its own
			// copy). Nested instances must be disposed in reverse order, or an outer clip is
			// restored too early.
			_g.Clip = _old;
			_new.Dispose();
			_old.Dispose();
		}
	}
}
