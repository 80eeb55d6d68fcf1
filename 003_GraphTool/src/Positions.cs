using System;

namespace GraphTool
{
   /// <summary>
   /// Indicates the position of the text relative to the its point.
   /// </summary>
   [Flags]
   public enum Positions
   {
      None = 0x00,
      Left = 0x1,
      Center = 0x2,
      /// <summary>
      /// Right equals Left | Center, so HasFlag(Left) is true for Right; compare value &amp; 0x0F
      /// instead.
      /// </summary>
      Right = 0x3,
      Top = 0x10,
      Middle = 0x20,
      /// <summary>
      /// The vertical part occupies the 0xF0 bits.
      /// </summary>
      Bottom = 0x30,
      TopLeft = Top + Left,
      TopCenter = Top + Center,
      TopRight = Top + Right,
      MiddleLeft = Middle + Left,
      MiddleCenter = Middle + Center,
      MiddleRight = Middle + Right,
      BottomLeft = Bottom + Left,
      BottomCenter = Bottom + Center,
      BottomRight = Bottom + Right
   }
}
