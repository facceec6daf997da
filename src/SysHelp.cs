using Abp.Domain.Entities;

namespace WePlatform.BaseInfo
{
    /// <summary>A help topic; topics are listed by Sequence.</summary>
    public class SysHelp : Entity
    {
        public string Title { get; set; }
        public string Content { get; set; }
        public int Sequence { get; set; }
    }
}
