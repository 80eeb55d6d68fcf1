namespace GraphTool
{
   /// <summary>
   /// Specifies the shape of a point mark that is displayed for each column.
   /// </summary>
   public enum MarkTypes
   {
      /// <summary>
      /// Circle has the value zero, so an unset mark defaults to it.
      /// </summary>
      Circle,
      Triangle,
      InvertedTriangle,
      Square,
      Diamond,
      Star,
      Plus,
      Cross
   }
}
