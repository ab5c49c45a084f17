/*
 * Takes a CharacterJoint apart and later rebuilds it with the same settings.
 * CopyValuesAndDestroyJoint records the connected object, anchors, axes, limits, break values and
 * collision and projection flags, then destroys the joint; with saveThisRigidBodyFlag it also
 * stores this object's Rigidbody mass and destroys that body. CreateRigidBody adds a Rigidbody
 * back with a stored mass, and CreateJointAndDestoryThis rebuilds the joint from the recorded
 * values and removes this component. The copy must come before the rebuild, and since a
 * CharacterJoint needs a Rigidbody, CreateRigidBody belongs before CreateJointAndDestoryThis.
 */
using UnityEngine;

public class CharacterJointDisabler : MonoBehaviour
{
    private GameObject connectedObject;
    private float thisRigidbodyMass = 0;
    
    private Vector3 Anchor;
    private Vector3 Axis; 
   
    private bool AutoConfigureConnectedAnchor; 
    private Vector3 ConnectedAnchor; 
    private Vector3 SwingAxis;
	 
    private SoftJointLimit LowTwistLimit; 
    private SoftJointLimit HighTwistLimit; 
    private SoftJointLimit Swing1Limit; 
    private SoftJointLimit Swing2Limit; 
   
    private float BreakForce;
    private float BreakTorque;
    private bool EnableCollision;
    private bool EnableProjection;
      
    /// <summary>
    /// Chooses where the mass is kept: true stores this object's mass in thisRigidbodyMass, while
    /// false leaves CreateRigidBody to use massRigidbody.
    /// </summary>
    public bool saveThisRigidBodyFlag;
    
    private float massRigidbody;
	
    /// <summary>
    /// Stores only the mass of the Rigidbody on the joint's object, which need not be this object,
    /// in massRigidbody, then destroys that body; no joint values are copied. Without a Rigidbody
    /// nothing changes.
    /// </summary>
    public void CopyValuesAndDestroyRigidBody(CharacterJoint characterJoint)
    {
        Rigidbody temp_rigidbody = characterJoint.GetComponent<Rigidbody>();
        
        
        if(temp_rigidbody != null)
        {
            massRigidbody = temp_rigidbody.mass;
            
            Destroy(temp_rigidbody);
            
            
        }
        
    }
	
    public void CopyValuesAndDestroyJoint(CharacterJoint characterJoint)
    {
        
        
        
          // The joint must have a connectedBody, or this line throws before anything is recorded
          // or destroyed.
          connectedObject = characterJoint.connectedBody.gameObject;
            Anchor = characterJoint.anchor;
            Axis = characterJoint.axis;
           
            AutoConfigureConnectedAnchor = characterJoint.autoConfigureConnectedAnchor;
            ConnectedAnchor =  characterJoint.connectedAnchor;
            SwingAxis = characterJoint.swingAxis;
     
            LowTwistLimit = characterJoint.lowTwistLimit; 
            HighTwistLimit = characterJoint.highTwistLimit;
            Swing1Limit = characterJoint.swing1Limit;
            Swing2Limit = characterJoint.swing2Limit;
      
            BreakForce = characterJoint.breakForce;
            BreakTorque = characterJoint.breakTorque;
            EnableCollision =characterJoint.enableCollision;
            EnableProjection = characterJoint.enableProjection;

       
        
         // Destroy takes effect at the end of the frame, so the joint still exists for the rest of
         // this frame.
         Destroy(characterJoint);
        
        
        // With this flag the mass is saved in thisRigidbodyMass, which CreateRigidBody restores.
        if(saveThisRigidBodyFlag)
        {
            Rigidbody temp_rigidbody = GetComponent<Rigidbody>();
            
            
            if(temp_rigidbody != null)
            {
                thisRigidbodyMass = temp_rigidbody.mass;
                
                Destroy(temp_rigidbody);
                
            }
        }
    }
    
    
    public void CreateRigidBody()
    {
        Rigidbody temp_rigidbody = gameObject.AddComponent<Rigidbody>();
        
        if(temp_rigidbody != null)
        {
            // Example: with the flag set and a saved mass of 5, the new body gets 5. With the flag
            // clear it gets massRigidbody, which stays 0 if CopyValuesAndDestroyRigidBody never
            // ran.
            temp_rigidbody.mass = saveThisRigidBodyFlag ? thisRigidbodyMass : massRigidbody;
        }
    }
    
    public void CreateJointAndDestoryThis()
    {
        CharacterJoint tempCharacterJoint = gameObject.AddComponent<CharacterJoint>();
        
        // connectedObject is set only by CopyValuesAndDestroyJoint, so calling this first throws.
        // If the connected object has no Rigidbody, the joint stays attached to the world.
        Rigidbody temp_rigidbody = connectedObject.GetComponent<Rigidbody>();
        
        if(temp_rigidbody != null)
        {   
            
            tempCharacterJoint.connectedBody = temp_rigidbody;
        }
        
        tempCharacterJoint.anchor =  Anchor;
        tempCharacterJoint.axis = Axis;
        
        tempCharacterJoint.autoConfigureConnectedAnchor = AutoConfigureConnectedAnchor;
        tempCharacterJoint.connectedAnchor = ConnectedAnchor;
        
        tempCharacterJoint.swingAxis = SwingAxis;
        
        
        tempCharacterJoint.lowTwistLimit =LowTwistLimit ; 
        tempCharacterJoint.highTwistLimit = HighTwistLimit;
        tempCharacterJoint.swing1Limit = Swing1Limit;
        tempCharacterJoint.swing2Limit = Swing2Limit;
      
        tempCharacterJoint.breakForce = BreakForce;
        tempCharacterJoint.breakTorque = BreakTorque;
        tempCharacterJoint.enableCollision = EnableCollision; 
        tempCharacterJoint.enableProjection = EnableProjection;
        // Projection ends up on whatever value was copied, because this line overrides the one
        // before.
        tempCharacterJoint.enableProjection = true;
        
        // Only this component is removed, so any later rebuild needs a new CharacterJointDisabler
        // and a fresh copy.
        Destroy(this);

    }
   

}//public class CharacterJointDisabler : MonoBehaviour
