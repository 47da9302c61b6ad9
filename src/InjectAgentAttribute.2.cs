using AgentModel.Contract;
using Ninject;
using Ninject.Planning.Bindings;

namespace ConnectionSettings.Application;

public class InjectAgentAttribute : ConstraintAttribute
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
        return metadata.Has(GetType().FullName!)
               && metadata.Get<InjectingAgentType>(GetType().FullName!) == _agentType;
    }
}
