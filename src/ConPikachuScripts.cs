/*
 * Represents one tile on the matching board. KhoiTao stores the tile's value and grid position and
 * picks its sprite. OnPress drives pair selection through the shared PlayMainScripts.PlayScripts:
 * the first pressed tile is stored in Conpikachu1. A second tile at another cell with the same
 * GiaTri becomes Conpikachu2 and triggers RunCheck, while a different value replaces the first
 * selection. BiAn turns a tile into the last sprite with value -2, and An plays the Chon=2
 * animation with a sound.
 */
using System.Collections.Generic;
using UnityEngine;

/*
* Điều khiển con Pikachu
* 
* */
public class ConPikachuScripts : MonoBehaviour
{
    public List<Sprite> _ListSprite;
    public GameObject Chon;
    public AudioClip anduoc;
    public int GiaTri;
    public int ChiSoHang;
    public int ChiSoCot;
    int hang;
    int cot;
    public bool DaAn = false;


    /// <summary>
    /// This overload also places the Chon highlight one depth above d, so it draws over this tile's
    /// sprite.
    /// </summary>
    public void KhoiTao(int i,int hang,int cot,int d)
    {
        Chon.GetComponent<UI2DSprite>().depth = d + 1;

        GiaTri = i;
        ChiSoHang = hang;
        ChiSoCot = cot;
        if (i < _ListSprite.Count && i >= 0)
        {
            gameObject.GetComponent<UI2DSprite>().sprite2D = _ListSprite[i];
        }
        else
        {
            // Values outside the list range fall back to the last sprite, the same one BiAn uses.
            gameObject.GetComponent<UI2DSprite>().sprite2D = _ListSprite[_ListSprite.Count - 1];
        }
        DaAn = false;
    }

    /// <summary>
    /// Unlike the other overload, this leaves depth alone and resets the Animator's Chon parameter
    /// to 0, clearing any selected look.
    /// </summary>
    public void KhoiTao(int i, int hang, int cot)
    {
        GiaTri = i;
        ChiSoHang = hang;
        ChiSoCot = cot;
        if (i < _ListSprite.Count && i >= 0)
        {
            gameObject.GetComponent<UI2DSprite>().sprite2D = _ListSprite[i];
        }
        else
        {
            gameObject.GetComponent<UI2DSprite>().sprite2D = _ListSprite[_ListSprite.Count - 1];
        }
        DaAn = false;
        gameObject.GetComponent<Animator>().SetInteger("Chon", 0);
    }

    public void BiAn()
    {
        gameObject.GetComponent<UI2DSprite>().sprite2D = _ListSprite[_ListSprite.Count - 1];
        // A value of -2 fails the GiaTri > 0 test in OnPress, so the tile can no longer be
        // selected.
        GiaTri = -2;
    }

    void OnClick()
    {
        
    }

    public void An()
    {
        gameObject.GetComponent<Animator>().SetInteger("Chon", 2);
        GetComponent<AudioSource>().PlayOneShot(anduoc);
    }
       
    void OnPress(bool press)
    {
        if (press)
            if(GiaTri > 0)
                if(PlayMainScripts.PlayScripts.ChoChon == true)
                {
                    if (PlayMainScripts.PlayScripts.Conpikachu1 == null)
                    {
                        gameObject.GetComponent<Animator>().SetInteger("Chon",1);
                        PlayMainScripts.PlayScripts.Conpikachu1 = gameObject;
                    }
                    else
                    {
                        ConPikachuScripts conpikachutruoc = PlayMainScripts.PlayScripts.Conpikachu1.GetComponent<ConPikachuScripts>();
                        // Pressing the already selected tile again falls through and does nothing.
                        if(ChiSoHang != conpikachutruoc.ChiSoHang || ChiSoCot != conpikachutruoc.ChiSoCot)
                        {
                            if(GiaTri == conpikachutruoc.GiaTri)
                            {
                                gameObject.GetComponent<Animator>().SetInteger("Chon", 1);
                                PlayMainScripts.PlayScripts.Conpikachu2 = gameObject;
                                PlayMainScripts.PlayScripts.RunCheck();

                            }
                            else
                            {
                                gameObject.GetComponent<Animator>().SetInteger("Chon", 1);
                                PlayMainScripts.PlayScripts.Conpikachu1.GetComponent<Animator>().SetInteger("Chon", 0);
                                PlayMainScripts.PlayScripts.Conpikachu1 = gameObject;//đổi thành con thứ 2
                            }
                            
                        }
                        else//Do chính nó
                        {
                           
                        }
                    }
                    
                }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void DaAnXong()
    {
        DaAn = true;
    }
}
