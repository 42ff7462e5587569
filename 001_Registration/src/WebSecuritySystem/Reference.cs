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
}
