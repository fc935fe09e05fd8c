namespace LanneNix.My
{
    using System;
    
    
    internal sealed partial class MyProject {
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [Microsoft.VisualBasic.MyGroupCollectionAttribute("System.Web.Services.Protocols.SoapHttpClientProtocol", "Create__Instance__", "Dispose__Instance__", "")]
        internal sealed class MyWebServices {
            public LanneNix.CheckIn.CheckIn m_CheckIn;
            
            public LanneNix.CheckIn.CheckIn CheckIn {
                [System.Diagnostics.DebuggerNonUserCode()]
                get {
                    m_CheckIn = Create__Instance__(m_CheckIn);
                    return m_CheckIn;
                }
                [System.Diagnostics.DebuggerNonUserCode()]
                set {
                    if ((value == m_CheckIn)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    this.Dispose__Instance__(ref m_CheckIn);
                }
            }
            
            public LanneNix.CheckOut.CheckOut m_CheckOut;
            
            public LanneNix.CheckOut.CheckOut CheckOut {
                [System.Diagnostics.DebuggerNonUserCode()]
                get {
                    m_CheckOut = Create__Instance__(m_CheckOut);
                    return m_CheckOut;
                }
                [System.Diagnostics.DebuggerNonUserCode()]
                set {
                    if ((value == m_CheckOut)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    this.Dispose__Instance__(ref m_CheckOut);
                }
            }
            
            public LanneNix.GetEvents.GetEvents m_GetEvents;
            
            public LanneNix.GetEvents.GetEvents GetEvents {
                [System.Diagnostics.DebuggerNonUserCode()]
                get {
                    m_GetEvents = Create__Instance__(m_GetEvents);
                    return m_GetEvents;
                }
                [System.Diagnostics.DebuggerNonUserCode()]
                set {
                    if ((value == m_GetEvents)) {
                        return;
                    }
                    if ((value != null)) {
                        throw new System.ArgumentException("Property can only be set to Nothing");
                    }
                    this.Dispose__Instance__(ref m_GetEvents);
                }
            }
            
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
                return typeof(MyProject.MyWebServices);
            }
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public override string ToString() {
                return base.ToString();
            }
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            private static T Create__Instance__<T>(T instance) where T : new() {
                if ((instance == null)) {
                    return new T();
                }
                else {
                    return instance;
                }
            }
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            private void Dispose__Instance__<T>(ref T instance) {
                instance = default(T);
            }
            
            [System.Diagnostics.DebuggerHiddenAttribute()]
            [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public MyWebServices() {
            }
        }
    }
}
