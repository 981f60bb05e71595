/*
 * Defines an internal action type that adds nothing to its base Action except a description text
 * read from resources, so Execute and all other behaviour come from Action unchanged. It is stored
 * as a joined subclass that shares the Action_Id key, and its test button is turned off.
 */
using System;
using System.Runtime.Serialization;

using NHibernate.Mapping.Attributes;

using Cysaren.ExtensionMethods;
using Cysaren.DataModel.Attributes;

using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Properties;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Group;

namespace Cysaren.ServerSentinel.Actions
{
    [JoinedSubclass(0, ExtendsType = typeof(Action))]
    [Key(1, Column = "Action_Id")]
    [DataContract]

    [SentinelObject(HelpUrl = "Actions_SuppressExecution.html",
                          TestButtonEnabled = false)]
    [TypeCategory(ActionCategory.Internal)]
    public class ActionDontExecute
        : Action
    {
        public override string ExecuteDescription
        {
            get
            {
                return ActionDontExecuteResources.String_ExecuteDescription;
            }
        }
    }
}
