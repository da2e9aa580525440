using System;
using System.Windows.Forms;
using BraviNor.Hal;
using BraviNor;
using System.Windows.Controls;

namespace PN518SupportTool.classes
{
  /// <summary>
  /// specify an object to represent Applicative layer 
  /// </summary>
  internal class ApplicationLayer
  {
    /// <summary>
    /// Card Layer
    /// this Attribut is the only thing we need from CardLayer, it contains card type layers (at MIFARE ,I93 ..)
    /// </summary>
    /// 
    private ALMFDesFire alMFDesfire;
    /// <summary>
    /// Card Layer
    /// this Attribut is the only thing we need from CardLayer, it contains card type layers (at MIFARE ,I93 ..)
    /// </summary>
    /// 
    public ALSLI15693 alSli15693;


    /// <summary>
    /// constructor
    /// by default it takes ApplicationLayer like the way to communicate with the card
    /// </summary>
    public ApplicationLayer()
    {
      //Creates the corect Application layer for the corect Type
      alMFDesfire = new ALMFDesFire();
      // Both layers are created eagerly, so neither getter returns null.
      alSli15693 = new ALSLI15693();
    }

    /// <summary>
    /// Card layer
    /// </summary>
    /// <returns>return the Application Layer </returns>
    public ALMFDesFire getALMFDesFire()
    {
      return this.alMFDesfire;
    }

    /// <summary>
    /// Card layer
    /// </summary>
    /// <returns>return the Application Layer </returns>
    public ALSLI15693 getALSli15693()
    {
      return this.alSli15693;
    }
  }
}
