namespace Registration.WebSecuritySystem {
    using System.Web.Services;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.312")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum TrialOptionResponse {
        
        /// <remarks/>
        Normal,
        
        /// <remarks/>
        StoppsAfterTrial,
        
        /// <remarks/>
        CannotTry,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.312")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum SecuritySystemResponce {
        
        /// <remarks/>
        UnknownMistake,
        
        /// <remarks/>
        UserAdded,
        
        /// <remarks/>
        UserAlreadyInDB,
        
        /// <remarks/>
        BadSerial,
        
        /// <remarks/>
        ReActivationEmailWasSent,
        
        /// <remarks/>
        EmailWasNotSent,
        
        /// <remarks/>
        UserAddedWithNoDoubleOptin,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.312")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class User {
        
        /// <remarks/>
        public string Email;
        
        /// <remarks/>
        public string FirstName;
        
        /// <remarks/>
        public string LastName;
        
        /// <remarks/>
        public string Serial;
        
        /// <remarks/>
        public string HardwareId;
        
        /// <remarks/>
        public string ProjectName;
        
        /// <remarks/>
        public bool AgreeToReceiveMails;
    }
}
