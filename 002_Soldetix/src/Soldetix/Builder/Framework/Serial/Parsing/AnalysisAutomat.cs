/*
 * Runs a table-driven state machine over a parsing context. A RuleContainer groups rules by source
 * state, and each rule has a condition on the context, an optional action and a target state.
 * ProcessRules resets to the start state and lets the context prepare itself. It then repeatedly
 * takes the first rule of the current state whose condition holds, runs that rule's action and
 * moves to its target, until the end state is reached. During a run the rule table is only read;
 * the current state lives on the automaton.
 */
using Soldetix.Auriga.Bs.Core;
using System;
using System.Collections.Generic;


namespace Soldetix.Builder.Framework.Serial.Parsing {


    internal abstract class AnalysisAutomat {

        /// <summary>
        /// Every run starts at state 0 and stops as soon as a rule targets 100; rules registered
        /// with 100 as their source state are never consulted.
        /// </summary>
        internal const int AutomatStart = 0;
        internal const int AutomatEnd = 100;

        public bool TraceEnabled { get; set; }
        protected internal int State { get; protected set; }
        protected string Name { get; private set;}

        /// <summary>
        /// A null or empty name is rejected before anything is set; tracing starts off.
        /// </summary>
        protected AnalysisAutomat( string name ) {
            if ( string.IsNullOrEmpty( name ) ) throw CheckPoint.ParameterStrIsNullOrEmpty( "name" );
            this.TraceEnabled = false;
            this.Name = name;
        }
    }

    internal sealed class AnalysisAutomat<Context> : AnalysisAutomat where Context : IContextBase {
        
        internal class Rule {
            internal int TargetState { get; private set; }
            internal Func<Context, bool> TransitionCondition { get; private set; }
            internal Action<Context> TransitionAction { get; private set; }
            internal Rule( int targetState, Func<Context, bool> transitionCondition, Action<Context> transitionAction ) {
                this.TargetState = targetState;
                this.TransitionCondition = transitionCondition;
                this.TransitionAction = transitionAction;
            }
            /// <summary>
            /// A rule built without an action only changes the state.
            /// </summary>
            internal Rule( int targetState, Func<Context, bool> transitionCondition ) : this( targetState, transitionCondition, null ) { }
        }

        internal class RuleContainer {
            private Dictionary<int, List<AnalysisAutomat<Context>.Rule>> rules;
            internal RuleContainer() {
                this.rules = new Dictionary<int, List<AnalysisAutomat<Context>.Rule>>();
            }
            internal void Add( int sourceState, int targetState, Func<Context, bool> transitionCondition ) {
                Add( sourceState, targetState, transitionCondition, null );
            }
            /// <summary>
            /// Rules for one source state keep the order in which they were added, and that order
            /// decides which rule wins when several conditions are true.
            /// </summary>
            internal void Add( int sourceState, int targetState, Func<Context, bool> transitionCondition, Action<Context> transitionAction ) {
                if ( !this.rules.ContainsKey( sourceState ) ) this.rules[sourceState] = new List<AnalysisAutomat<Context>.Rule>();
                this.rules[sourceState].Add( new AnalysisAutomat<Context>.Rule( targetState, transitionCondition, transitionAction ) );
            }
            /// <summary>
            /// Conditions are tested in insertion order and the first true one wins. If rules A
            /// then B exist for state 3 and A is false while B is true, B's rule is returned after
            /// A was evaluated. A state with no rules fails with NoTransitionForState; all
            /// conditions false fails with NoTransition, naming the context.
            /// </summary>
            internal AnalysisAutomat<Context>.Rule FindRule( int state, Context ctx ) {
                if ( !this.rules.ContainsKey( state ) ) throw ExceptionFactory.Parsing_NoTransitionForState( state );
                foreach ( AnalysisAutomat<Context>.Rule ruleObj in this.rules[state] ) if ( ruleObj.TransitionCondition( ctx ) ) return ruleObj;
                throw ExceptionFactory.Parsing_NoTransition( state, ctx.GetName() );
            }
        }

        private AnalysisAutomat<Context>.RuleContainer Rules { get; set; }
        private Context Ctx { get; set; }

        /// <summary>
        /// Rules and context are both required; the state is set to the start value here and again
        /// at every run.
        /// </summary>
        internal AnalysisAutomat( string name, AnalysisAutomat<Context>.RuleContainer rules, Context ctx ) : base( name ) {
            if ( rules == null ) throw CheckPoint.ParameterIsNull( "rules" );
            if ( ctx == null ) throw CheckPoint.ParameterIsNull( "ctx" );
            this.Rules = rules;
            this.Ctx = ctx;
            this.State = AutomatStart;
        }
        
        /// <summary>
        /// Each step runs its action before the state changes, so an action that throws leaves
        /// State at the source state of that step.
        /// </summary>
        internal void ProcessRules() {
            // 1. go to start state.
            this.State = AutomatStart;
            // 2. prepare the context.
            this.Ctx.PrepareForProcessing();
            // 3. applying rules.
            do {
                // 3.1: find the next rule.
                AnalysisAutomat<Context>.Rule nextRule = this.Rules.FindRule( this.State, this.Ctx );
                // 3.2: apply the transition action.
                if ( nextRule.TransitionAction != null ) nextRule.TransitionAction( this.Ctx );
                // 3.3: set the next state.
                this.State = nextRule.TargetState;
            } while ( this.State != AutomatEnd );
        }

    }
}
