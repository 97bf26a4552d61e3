using System;
using System.Xml.Serialization;


namespace selbeZa
{
    public class csiDrawMode
    {
        public IEdsCADView cadView;

        public int drawmode;

        public int viewmode;
        public string viewmodeName;
        public bool bShowChildreen;
        public bool bShowContainer;
        public object viewObjectOptions;
        public csiRifInfo rif;
        public int qualitymode;
        public bool bOnlyModified;
        public int curLayOut;
        public csiObject parent;

        public string tags = "";

        public string EsportaLayer = "Standard";
        public string tooltip = "";

        public bool bReference;
        public IEdsView associateView = null;
        public bool bSimulate;

        public csiDrawMode() { }
        public csiDrawMode(IEdsCADView cadView, int drawmode, bool bShowChildreen, bool bShowContainer )
        {            
            this.cadView = cadView;
            this.drawmode = drawmode;
            this.bShowChildreen = bShowChildreen;
            this.bShowContainer = bShowContainer;
            viewmode = 0;
            viewmodeName = "";
            viewObjectOptions = null;
            rif = null;
            qualitymode = 0;
            bOnlyModified = false;
            parent = null;
            curLayOut = 0;
            bReference = true;
        }

        public csiDrawMode(IEdsCADView cadView, int drawmode, bool bShowChildreen, bool bShowContainer, int viewmode, string viewmodeName)
        {            
            this.cadView = cadView;
            this.drawmode = drawmode;
            this.bShowChildreen = bShowChildreen;
            this.bShowContainer = bShowContainer;
            this.viewmode = viewmode;
            this.viewmodeName = viewmodeName;
            viewObjectOptions = null;
            rif = null;
            qualitymode = 0;
            bOnlyModified = false;
            parent = null;
            curLayOut = 0;
            bReference = true;
        }

        public csiDrawMode(IEdsCADView cadView, int drawmode, bool bShowChildreen, bool bShowContainer, int viewmode, string viewmodeName, object viewObjectOptions)
        {            
            this.cadView = cadView;
            this.drawmode = drawmode;
            this.bShowChildreen = bShowChildreen;
            this.bShowContainer = bShowContainer;
            this.viewmode = viewmode;
            this.viewmodeName = viewmodeName;
            this.viewObjectOptions = viewObjectOptions;
            rif = null;
            qualitymode = 0;
            bOnlyModified = false;
            parent = null;
            curLayOut = 0;
            bReference = true;
        }

        public csiDrawMode(IEdsCADView cadView, int drawmode, bool bShowChildreen, bool bShowContainer, int viewmode, string viewmodeName, object viewObjectOptions, int qualitymode)
        {            
            this.cadView = cadView;
            this.drawmode = drawmode;
            this.bShowChildreen = bShowChildreen;
            this.bShowContainer = bShowContainer;
            this.viewmode = viewmode;
            this.viewmodeName = viewmodeName;
            this.viewObjectOptions = viewObjectOptions;
            rif = null;
            this.qualitymode = qualitymode;
            bOnlyModified = false;
            parent = null;
            curLayOut = 0;
            bReference = true;
        }

        public csiDrawMode(IEdsCADView cadView, int drawmode, bool bShowChildreen, bool bShowContainer, int viewmode, string viewmodeName, object viewObjectOptions, int qualitymode, bool bOnlyModified)
        {            
            this.cadView = cadView;
            this.drawmode = drawmode;
            this.bShowChildreen = bShowChildreen;
            this.bShowContainer = bShowContainer;
            this.viewmode = viewmode;
            this.viewmodeName = viewmodeName;
            this.viewObjectOptions = viewObjectOptions;
            rif = null;
            this.qualitymode = qualitymode;
            this.bOnlyModified = bOnlyModified;
            parent = null;
            curLayOut = 0;
            bReference = true;
        }
        

        public bool Equals(csiDrawMode m)
        {
            return (cadView.getCsiObject() == m.cadView.getCsiObject() && drawmode == m.drawmode && viewmode == m.viewmode);
        }

        public string getLinkView()
        {
            if (viewmode != 0 && !viewmodeName.Equals(""))
                return drawmode.ToString() + "." + viewmodeName;
            else
                return drawmode.ToString();
        }

        public string getViewContext()
        {
            return drawmode.ToString() + "." + viewmode.ToString();
        }
    }    
}
