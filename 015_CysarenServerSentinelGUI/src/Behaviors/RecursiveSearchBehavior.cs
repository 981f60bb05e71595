/*
 * Takes over node filtering for a DevExpress TreeListView so that a node stays visible when it or
 * any of its descendants satisfies the active filter or search criteria. For each CustomNodeFilter
 * event, the handler fetches the criteria and strips "DxFts_" from property names in place. It
 * then asks CanDisplayNode, which prunes the criteria to the parts whose properties exist on the
 * node's content and evaluates what remains. A node that matches itself gets its collapsed
 * ancestors expanded; otherwise FindNode searches its subtree. The handler is wired only between
 * OnAttached and OnDetaching.
 */
namespace Cysaren.ServerSentinel.GUI.Behaviors {
    using System;
    using System.Collections.Generic;
    using System.Windows.Interactivity;

    using DevExpress.Xpf.Grid;

    using Cysaren.ExtensionMethods;

    using DevExpress.Data.Filtering;
    using DevExpress.Data.Filtering.Helpers;
    using DevExpress.Data.TreeList;
    using DevExpress.Xpf.Grid.TreeList;

    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;

    public class RecursiveSearchBehavior : Behavior<TreeListView> {
        private TreeListView TreeListView {
            get { return AssociatedObject; }
        }

        /// <summary>
        /// Removes every "DxFts_" from the property names it reaches, changing the OperandProperty
        /// objects in place so they can be compared with the content's own property names. It
        /// visits the same operands that GetApplicableCriteriaOperator checks: only the left
        /// operands of binary and In operators, and only the first operand of functions.
        /// </summary>
        private static void AdjustOperandProperties(CriteriaOperator? criterionOperator) {
            switch (criterionOperator) {
                case OperandProperty property:
                    property.PropertyName = property.PropertyName.Replace("DxFts_", string.Empty);

                    return;
                case UnaryOperator unaryOperator:
                    AdjustOperandProperties(unaryOperator.Operand);

                    return;
                case BinaryOperator binaryOperator:
                    AdjustOperandProperties(binaryOperator.LeftOperand);

                    return;
                case FunctionOperator functionOperator:
                    AdjustOperandProperties(functionOperator.Operands[0]);

                    return;
                case GroupOperator groupOperator: {
                    foreach (var @operator in groupOperator.Operands) {
                        AdjustOperandProperties(@operator);
                    }

                    return;
                }
                case InOperator inOperator:
                    AdjustOperandProperties(inOperator.LeftOperand);

                    return;
                default:
                    throw new NotSupportedException(
                        string.Format(
                            CultureInfo.InvariantCulture,
                            "Operator type {0} is not supported.",
                            criterionOperator.GetType()));
            }
        }

        /// <summary>
        /// Any stops at the first hit and tries each child itself before descending into it, so the
        /// search ends at the first match and each ancestor of a matching node also returns true.
        /// </summary>
        private bool FindNode(TreeListNode node, CriteriaOperator criterionOperator) {
            if (!node.IsExpanded && !node.HasChildren) {
                node.IsExpanded = true;
            }

            return node.Nodes.Any(n => CanDisplayNode(n, criterionOperator) || FindNode(n, criterionOperator));
        }

        /// <summary>
        /// Expands collapsed ancestors upward until it reaches the root or an ancestor that is
        /// already expanded.
        /// </summary>
        private static void ForceExpansion(TreeListNode node) {
            while (node.ParentNode is not null && !node.ParentNode.IsExpanded) {
                node.ParentNode.IsExpanded = true;
                node = node.ParentNode;
            }
        }

        private static bool CanDisplayNode(TreeListNode node, CriteriaOperator criterionOperator) {
            var nodeCriterionOperator = GetApplicableCriteriaOperator(node.Content, criterionOperator);

            // Null means no condition names a property the content has, so the node cannot match
            // on its own.
            if (nodeCriterionOperator is null) {
                return false;
            }

            // The evaluator is built with the pruned result, and the content's runtime type
            // supplies the property set.
            var evaluator = new ExpressionEvaluator(TypeDescriptor.GetProperties(node.Content!.GetType()), nodeCriterionOperator, false);

            return evaluator.Fit(node.Content);
        }

        /// <summary>
        /// Returns the part of the criteria whose properties exist on the item, or null when none
        /// do. Function operators get rewritten in place, so the caller's criteria object
        /// changes.
        /// </summary>
        private static CriteriaOperator? GetApplicableCriteriaOperator(object item, CriteriaOperator criterionOperator) {
            switch (criterionOperator) {
                // Applies only when the item has a property of exactly this name, compared
                // ordinally and case-sensitively.
                case OperandProperty property when TypeDescriptor.GetProperties(item).OfType<PropertyDescriptor>().Any(p => p.Name.Equals(property.PropertyName)):
                    return property;
                case OperandProperty:
                    return null;
                case UnaryOperator unaryOperator: {
                    var operatorsClone = GetApplicableCriteriaOperator(item, unaryOperator.Operand);

                    if (operatorsClone is null) {
                        return null;
                    }

                    // Unary, binary and In operators are judged by their sole or left operand
                    // only, and the original object is returned, not a copy.
                    return unaryOperator;
                }
                case BinaryOperator binaryOperator: {
                    var operatorsClone = GetApplicableCriteriaOperator(item, binaryOperator.LeftOperand);

                    if (operatorsClone is null) {
                        return null;
                    }

                    return binaryOperator;
                }
                case FunctionOperator functionOperator: {
                    var operatorsClone = GetApplicableCriteriaOperator(item, functionOperator.Operands[0]);

                    if (operatorsClone is null) {
                        return null;
                    }

                    // This write changes the function object that was passed in, so the caller's
                    // criteria keep the pruned first operand after this call.
                    functionOperator.Operands[0] = operatorsClone;

                    return functionOperator;
                }
                case GroupOperator groupOperator: {
                    var operatorsClone = new List<CriteriaOperator>();

                    foreach (var @operator in groupOperator.Operands) {
                        var groupOperatorClone = GetApplicableCriteriaOperator(item, @operator);

                        if (groupOperatorClone is not null) {
                            operatorsClone.Add(groupOperatorClone);
                        }
                    }

                    if (operatorsClone.IsEmpty()) {
                        return null;
                    }

                    // A new group holding only the applicable operands is returned, so the
                    // shared criteria stay intact for later nodes.
                    return new GroupOperator(groupOperator.OperatorType, operatorsClone);
                }
                case InOperator inOperator: {
                    var leftPart = GetApplicableCriteriaOperator(item, inOperator.LeftOperand);

                    return leftPart is null ? null : inOperator;
                }
                default:
                    throw new NotSupportedException(
                        string.Format(
                            CultureInfo.InvariantCulture, 
                            "Operator type {0} is not supported.", 
                            criterionOperator.GetType()));
            }
        }

        private void TreeListView_CustomNodeFilter(object? sender, TreeListNodeFilterEventArgs e) {
            var handled = e.Handled;

            if (handled) {
                return;
            }

            if (sender is not TreeListView treeListView) {
                return;
            }

            var criterionOperator = treeListView.DataControl!.FilterCriteria;
            
            // Filter criteria take precedence; search criteria are used only when no filter is
            // set.
            if (criterionOperator is null && treeListView.SearchControl is not null) {
                criterionOperator = treeListView.SearchControl.FilterCriteria;
            }

            // With neither set, the event is left unhandled and Visible untouched.
            if (criterionOperator is null) {
                return;
            }

            AdjustOperandProperties(criterionOperator);

            // Only a node that matches itself gets its ancestors expanded; a node kept because a
            // descendant matches becomes visible without expanding anything here. Once criteria
            // exist, every path below sets Handled.
            if (CanDisplayNode(e.Node, criterionOperator)) {
                ForceExpansion(e.Node);
                e.Visible = true;
                e.Handled = true;

                return;
            }

            if (FindNode(e.Node, criterionOperator)) {
                e.Visible = true;
                e.Handled = true;

                return;
            }

            e.Visible = false;
            e.Handled = true;
        }

        protected override void OnAttached() {
            TreeListView.CustomNodeFilter += TreeListView_CustomNodeFilter;

            base.OnAttached();
        }

        protected override void OnDetaching() {
            TreeListView.CustomNodeFilter -= TreeListView_CustomNodeFilter;

            base.OnDetaching();
        }
    }
}
