namespace GraphTool
{
   /// <summary>
   /// Specifies the type of grid that is drawn.
   /// </summary>
   public enum GridTypes
   {
      /// <summary>
      /// There is no background grid.
      /// </summary>
      None,
      /// <summary>
      /// A major grid based on the major tick values.
      /// </summary>
      Major,
      /// <summary>
      /// A grid for each major and minor point.
      /// </summary>
      Full
   }
}
