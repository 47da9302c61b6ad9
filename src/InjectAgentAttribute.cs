/*
 * A Ninject constraint that lets an injection point choose only bindings tagged with a matching
 * InjectingAgentType.
 */
using Ninject.Planning.Bindings;

namespace ConnectionSettings.Application
{
    public class InjectAgentAttribute : Ninject.ConstraintAttribute
    {
        private InjectingAgentType _agentType;

        public InjectAgentAttribute(InjectingAgentType agentType)
        {
            _agentType = agentType;
        }

        public override bool Matches(IBindingMetadata metadata)
        {
            // Binding metadata is keyed by this attribute's full type name, so a binding matches only
            // when it carries that key with an equal agent type.
            // A binding without metadata keyed by this attribute's full type name never matches.
            return metadata.Has(GetType().FullName) && metadata.Get<InjectingAgentType>(GetType().FullName) == _agentType;
        }
    }
}
