/*
 * Builds the status-bar line for a selected task from localized format strings held in
 * TextTranslator components. GetStatusBarText joins the description, the rate and, optionally, the
 * creation date with bullet separators. The second constructor also registers the component with
 * the given container.
 */
#region

using System.ComponentModel;
using System.Text;
using CyroRo.Server;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools.Extenders;
using Soldetix.Builder.Framework.Components;

#endregion

namespace CyroRo.Apps.OldAssembly {
public class TaskInfoOnStatusBar : Component {
    private System.ComponentModel.IContainer components;
    private TextTranslator ttTaskDesc;
    private TextTranslator ttTaskCreationTime;
    private TextTranslator ttNone;
    private TextTranslator ttTaskRate;

    public TaskInfoOnStatusBar() {
        InitializeComponent();
    }

    public TaskInfoOnStatusBar(IContainer container) {
        container.Add( this );
        this.InitializeComponent();
    }

    #region Методы

    /// <summary>
    /// Each translator's ResText is used as a format string for its value. A Null description or
    /// rate shows the ttNone text, and a null task gives an empty string. The description is
    /// flattened to a single line, and the rate is formatted as currency.
    /// </summary>
    internal string GetStatusBarText( IDtoProject selectedTask, bool showCreateTime ) {
        StringBuilder sb = new StringBuilder();
        if( selectedTask != null ) {
            sb.AppendFormat( this.ttTaskDesc.ResText, selectedTask.Description.IsNotNull ? selectedTask.Description.ValueNative.ToSingleLine() : this.ttNone.ResText );
            sb.Append( "  •  " );
            sb.AppendFormat( this.ttTaskRate.ResText, selectedTask.Rate.IsNotNull ? FormattingCenter.Currency.ToString( selectedTask.Rate ) : this.ttNone.ResText );
            if( showCreateTime ) {
                sb.Append( "  •  " );
                sb.AppendFormat( this.ttTaskCreationTime.ResText, FormattingCenter.Date.Format(selectedTask.DateCreated) );
            }
        }

        return sb.ToString();
    }
    #endregion

    #region Designer
    protected override void Dispose( bool disposing ) {
        if( disposing && ( components != null ) ) {
            components.Dispose();
        }

        base.Dispose( disposing );
    }

    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskInfoOnStatusBar));
        this.ttTaskDesc = new TextTranslator(this.components);
        this.ttTaskCreationTime = new TextTranslator(this.components);
        this.ttNone = new TextTranslator(this.components);
        this.ttTaskRate = new TextTranslator(this.components);
        // 
        // ttTaskDesc
        // 
        resources.ApplyResources(this.ttTaskDesc, "ttTaskDesc");
        // 
        // ttTaskCreationTime
        // 
        resources.ApplyResources(this.ttTaskCreationTime, "ttTaskCreationTime");
        // 
        // ttNone
        // 
        resources.ApplyResources(this.ttNone, "ttNone");
        // 
        // ttTaskRate
        // 
        resources.ApplyResources(this.ttTaskRate, "ttTaskRate");
    }
    #endregion
}
}
