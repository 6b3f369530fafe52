using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
 

public class Biomas : MonoBehaviour
{
    //Llista de les diferents Llistes amb les coordenades de cada bioma
    private List<Vector3> listMarProfund;
    private List<Vector3> listMarPocProfund;
    private List<Vector3> listPlatja; 
    private List<Vector3> listBoscPocDens;
    private List<Vector3> listBoscDens;
    private List<Vector3> listMuntanyaPocDens;
    private List<Vector3> listMuntanyaDens;
    private List<Vector3> listNeu;

    //Variables d'alçada per la llista de cada bioma
    private float marPocProfund = -306;
    /// <summary>
    /// Heights are compared against vertex y after the curve and the multiplier are applied, so
    /// these values depend on the multiplicadorAlçada used by GeneradorMalla.
    /// </summary>
    private float platja = 320;
    private float boscPocDens = 580;
    private float boscDens = 1490;
    private float muntanyaPocDens = 2150;
    private float muntanyaDens = 3000;
    private float neu = 3500;

    /// <summary>
    /// Constructor, inicialitza totes les llistes
    /// </summary>
    public Biomas() {
        listMarProfund = new List<Vector3>();
        listMarPocProfund = new List<Vector3>();
        listPlatja = new List<Vector3>();
        listBoscPocDens = new List<Vector3>();
        listBoscDens = new List<Vector3>();
        listMuntanyaPocDens = new List<Vector3>();
        listMuntanyaDens = new List<Vector3>();
        listNeu = new List<Vector3>();
    }

    /// <summary>
    /// Añade la posición del terreno a la llista del bioma correspondiente
    /// </summary>
    /// <param name="alçada"> Posición a ubicar</param>
    public void UbicarBioma(Vector3 alçada) {
        // Bands are checked in ascending order with strict less-than, so the thresholds must stay
        // ascending. A point exactly on a threshold goes to the higher band: y = 320 lands in
        // listPlatja, not listMarPocProfund.
        if (alçada.y < marPocProfund) listMarProfund.Add(alçada);
        else if (alçada.y < platja) listMarPocProfund.Add(alçada);
        else if (alçada.y < boscPocDens) listPlatja.Add(alçada);
        else if (alçada.y < boscDens) listBoscPocDens.Add(alçada);
        else if (alçada.y < muntanyaPocDens) listBoscDens.Add(alçada);
        else if (alçada.y < muntanyaDens) listMuntanyaPocDens.Add(alçada);
        else if (alçada.y < neu) listMuntanyaDens.Add(alçada);
        else listNeu.Add(alçada);
    }

    //Getters per obtenir les posicions
    public List<Vector3> ListMarProfund() { return listMarProfund; }

    public List<Vector3> ListMarPocProfund() { return listMarPocProfund; }

    public List<Vector3> ListPlatja() { return listPlatja; }

    public List<Vector3> ListBoscPocDens() { return listBoscPocDens; }

    public List<Vector3> ListBoscDens() { return listBoscDens; }

    public List<Vector3> ListMuntanyaPocDens() { return listMuntanyaPocDens; }

    public List<Vector3> ListMuntanyaDens() { return listMuntanyaDens; }

    public List<Vector3> ListNeu() { return listNeu; }
}
