using System;

namespace IwbZero.Auditing
{
    /// <summary>Names an audited class or action for the audit log.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class AuditLogAttribute : Attribute
    {
        public AuditLogAttribute(string name, string description = "")
        {
            Name = name;
            Description = description;
        }

        public string Name { get; }
        public string Description { get; }
    }
}
