namespace SmartMouseController
{
    /// <summary>
    /// One entry for DynamicMenu. ParentId names the Id of the entry it sits under; an empty one
    /// puts it at the top of the menu.
    /// </summary>
    public class MenuObj
    {
        public bool HasEvent { get; set; }
        public string Id { get; set; }
        public string ImageFile { get; set; }
        public KeyItem keyItem { get; set; }
        public string Name { get; set; }
        public string ParentId { get; set; }
    }
}
