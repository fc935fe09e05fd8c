namespace LanneNix.My
{
    using System;
    
    
    internal sealed partial class MyProject {
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [Microsoft.VisualBasic.MyGroupCollectionAttribute("System.Windows.Forms.Form", "Create__Instance__", "Dispose__Instance__", "My.MyProject.Forms")]
        internal sealed class MyForms {
            public LanneNix.Avvio m_Avvio;

            public LanneNix.Avvio Avvio
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get {
					m_Avvio = Create__Instance__<LanneNix.Avvio>(m_Avvio);
					return m_Avvio;
				}
                [System.Diagnostics.DebuggerNonUserCode()]
                set {
					if(ReferenceEquals(value, m_Avvio))
					{
						return;
					}
					if(value != null)
					{
						throw new System.ArgumentException("Property can only be set to Nothing");
					}
					Dispose__Instance__<LanneNix.Avvio>(ref m_Avvio);
				}
            }
            
            [global::System.ThreadStatic()]
            private static global::System.Collections.Hashtable m_FormBeingCreated;

            [System.Diagnostics.DebuggerHiddenAttribute()]
            [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public override bool Equals(object o) {
                return base.Equals(o);
            }
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public override int GetHashCode() {
                return base.GetHashCode();
            }
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            internal new System.Type GetType() {
                return typeof(MyProject.MyForms);
            }
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public override string ToString() {
                return base.ToString();
            }
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            private static T Create__Instance__<T>(T Instance) where T : global::System.Windows.Forms.Form, new() {
                bool SetProjectError(System.Exception exception)
                {
                    Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(exception);
                    return true;
                }
                if (((Instance == null) 
                            || Instance.IsDisposed)) {
					if((m_FormBeingCreated != null))
					{
						if((m_FormBeingCreated.ContainsKey(typeof(T)) == true))
						{
							throw new System.InvalidOperationException(Microsoft.VisualBasic.CompilerServices.Utils.GetResourceString("WinForms_RecursiveFormCreate"));
						}
					}
					else
					{
						m_FormBeingCreated = new System.Collections.Hashtable();
					}
					m_FormBeingCreated.Add(typeof(T), null);
					try
					{
						return new T();
					}
					catch(System.Reflection.TargetInvocationException ex) when (SetProjectError(ex) && ex.InnerException != null)
					{
						throw new System.InvalidOperationException(Microsoft.VisualBasic.CompilerServices.Utils.GetResourceString("WinForms_SeeInnerException", ex.InnerException.Message), ex.InnerException);
					}
					finally {
						m_FormBeingCreated.Remove(typeof(T));
					}
				}
				else
				{
					return Instance;
				}
            }
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            private void Dispose__Instance__<T>(ref T instance) where T : global::System.Windows.Forms.Form {
                instance.Dispose();
                instance = null;
            }
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public MyForms() {
            }
        }
    }
}
