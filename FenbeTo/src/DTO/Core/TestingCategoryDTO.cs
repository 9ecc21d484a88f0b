namespace FenbeTo.DTO.Core
{
    /// <summary>A physical test; IsSelected marks it as picked for an assessment.</summary>
    public class TestingCategoryDTO : BaseDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }

        private bool isSelected;
        public bool IsSelected { get => isSelected; set => SetProperty(ref isSelected, value); }
    }
}
