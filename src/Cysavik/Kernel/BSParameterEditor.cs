/*
 * Builds a simple form from a list of parameter names: setting ParamNames rebuilds one label and
 * one text box per name, and GetParamValues reads the boxes back in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace Cysavik.Kernel
{
    /// <summary>
    /// 参数编辑器：每个参数名一个标签和一个输入框
    /// </summary>
    public class BSParameterEditor : UserControl
    {
        private string[] m_paramNames;
        private readonly StackPanel m_panel = new StackPanel();
        /// <summary>
        /// Box i belongs to name i, which lets GetParamValues return values by position; duplicate
        /// names still get separate boxes.
        /// </summary>
        private readonly List<TextBox> m_boxes = new List<TextBox>();

        public BSParameterEditor()
        {
            Content = m_panel;
        }

        public string[] ParamNames
        {
            get { return m_paramNames; }
            set
            {
                m_paramNames = value;
                // Setting the names again drops every earlier box, so any text typed so far is
                // lost; null leaves the editor empty.
                m_panel.Children.Clear();
                m_boxes.Clear();
                if (value == null)
                    return;
                foreach (string name in value)
                {
                    TextBox box = new TextBox();
                    m_panel.Children.Add(new TextBlock() { Text = name });
                    m_panel.Children.Add(box);
                    m_boxes.Add(box);
                }
            }
        }

        public string[] GetParamValues()
        {
            return m_boxes.Select(b => b.Text).ToArray();
        }
    }
}
