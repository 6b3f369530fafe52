using UnityEngine;
using Xunit;

/// <summary>
/// The world props: the player's footsteps, hair and blood while walking, the weapon in reach spinning, the
/// barrel shattering, clouds, painted elements and the dummy's push.
/// </summary>
public class ElementsMonTests
{
    private static GameObject Objecte(string nom, Vector3 lloc, Transform pare = null)
    {
        var go = new GameObject(nom);
        go.SetActive(false);
        go.transform.position = lloc;
        go.transform.SetParent(pare);
        return go;
    }

    [Fact]
    public void CaminantDeixaPetjadesIArrossegaElCabellILaSang()
    {
        Escena e = Escena.Construir();
        BoneController[] ossos = e.Jugador.GetComponentsInChildren<BoneController>();
        Transform cap = System.Array.Find(ossos, o => o.name == "Head").transform;
        Transform maluc = System.Array.Find(ossos, o => o.name == "Hips").transform;
        GameObject cabell = Objecte("Cabell", Vector3.zero), sang = Objecte("Sang", new Vector3(0.3f, 1, 0));
        cabell.AddComponent<MoureCabell>().engatxaCap = cap;
        ParticleSystem ps = sang.AddComponent<ParticleSystem>();
        sang.AddComponent<EsquitxarSang>();
        cabell.SetActive(true);
        sang.SetActive(true);

        // Blood on the ground (no body) stays put; on the hips' body it follows them.
        _ = new ParticleCollisionEvent(ps, e.Terra.GetComponent<Collider>());
        sang.SendMessage("OnParticleCollision", e.Terra);
        Assert.True(sang.transform.parent == null);
        _ = new ParticleCollisionEvent(ps, maluc.GetComponent<Collider>());
        sang.SendMessage("OnParticleCollision", maluc.gameObject);
        Assert.Same(maluc, sang.transform.parent);
        Vector3 local = sang.transform.localPosition;

        // The walk clip's footstep events, as the animator sends them, one foot after the other.
        var trepitjar = e.Jugador.GetComponent<Trepitjar>();
        Host.SetAxis("Horizontal", 1);
        foreach (string peu in new[] { "Dreta", "Esquerra" })
        {
            e.Jugador.SendMessage("Trepitja" + peu + "Start");
            Host.RunFrames(10);
            Assert.Equal(peu == "Dreta", trepitjar.trepitjarDret.isEmitting);
            Assert.Equal(peu == "Esquerra", trepitjar.trepitjarEsq.isEmitting);
            e.Jugador.SendMessage("Trepitja" + peu + "Stop");
        }
        Host.RunFrames(1);
        Assert.False(trepitjar.trepitjarDret.isEmitting || trepitjar.trepitjarEsq.isEmitting);

        // With no root motion the medieler only turns toward +x; the hair and the blood turn with it.
        Assert.InRange(e.Jugador.transform.eulerAngles.y, 5, 90);
        Comu.Igual(cap.position, cabell.transform.position);
        Assert.Equal(0, Quaternion.Angle(cap.rotation, cabell.transform.rotation), 2);
        Comu.Igual(maluc.TransformPoint(local), sang.transform.position);
        Assert.True(Vector3.Distance(new Vector3(0.3f, 1, 0), sang.transform.position) > 0.02f);
    }

    [Fact]
    public void LArmaAbastGiraIElBarrilEsMicola()
    {
        Escena e = Escena.Construir();
        Transform trencat = e.Destruible.GetComponent<SmashElement>().shatteredObject.transform;
        trencat.GetChild(0).GetComponentInChildren<MeshRenderer>().sharedMaterial.color = Color.red;
        trencat.GetChild(1).GetComponentInChildren<MeshRenderer>().sharedMaterial.color = Color.blue;
        e.Destruible.transform.position = new Vector3(-6, 0.5f, 5);
        Host.RunFrames(1);
        Assert.False(trencat.gameObject.activeSelf);
        Comu.Igual(new Vector3(-6, 0.5f, 5), trencat.position);

        // The weapon enters the pick-up trigger: it spins a degree a frame, floats and shows its outline until it leaves.
        GameObject abast = e.Jugador.GetComponentInChildren<PickUpWeapons>().gameObject;
        Collider arma = e.Arma.GetComponent<Collider>();
        Material material = e.Arma.GetComponentInChildren<MeshRenderer>().sharedMaterial;
        float gir = e.Arma.transform.eulerAngles.y;
        abast.SendMessage("OnTriggerEnter", arma);
        Host.RunFrames(30);
        Assert.Equal(gir + 30, e.Arma.transform.eulerAngles.y, 2);
        WeaponOnFloor flota = e.Arma.GetComponent<WeaponOnFloor>();
        Assert.Equal(0.5f + flota.amplitude * Mathf.Sin(flota.velocitatFlotacio * Time.time), e.Arma.transform.position.y, 3);
        Assert.Equal(1, material.GetInt("_ActivarOutline"));
        abast.SendMessage("OnTriggerExit", arma);
        Host.RunFrames(10);
        Assert.Equal(gir + 30, e.Arma.transform.eulerAngles.y, 2);
        Assert.Equal(0, material.GetInt("_ActivarOutline"));

        // Broken, the barrel gives way to its pieces, tinted as the first.
        e.Destruible.HitttingObjecte(12, e.Destruible.transform.position);
        Host.RunFrames(1);
        Assert.True(e.Destruible == null);
        Assert.True(trencat.gameObject.activeSelf);
        Assert.Equal(Color.red, trencat.GetChild(1).GetComponentInChildren<MeshRenderer>().material.color);
    }

    [Fact]
    public void ElNuvolPlouNevaILlampegaIElNinotSAixeca()
    {
        Escena.Construir();
        GameObject go = Objecte("Nuvol", new Vector3(0, 80, 0));
        var ps = new ParticleSystem[4];
        for (int i = 0; i < 4; i++)
        {
            ps[i] = Objecte("Part" + i, Vector3.zero, go.transform).AddComponent<ParticleSystem>();
            var main = ps[i].main;
            main.playOnAwake = true;
            ps[i].gameObject.SetActive(true);
        }
        var nuvol = go.AddComponent<Nuvol>();
        (nuvol.partNuvol, nuvol.partPluja, nuvol.partNeu, nuvol.partLlamp) = (ps[0], ps[1], ps[2], ps[3]);
        go.SetActive(true);
        Host.RunFrames(1);
        // Rain, snow and lightning start stopped, whatever the cloud's roll; a bolt flashes even so.
        Assert.Equal(nuvol.IsNuvolActiu(), ps[0].isEmitting);
        Assert.All(ps[1..], p => Assert.False(p.isEmitting));
        nuvol.EmitLlamp();
        Assert.Equal(1, ps[3].particleCount);
        foreach (bool activar in new[] { true, false })
        {
            nuvol.ActivarPluja(activar);
            nuvol.ActivarNeu(activar);
            nuvol.ActivarLlamp(activar);
            Assert.All(ps[1..], p => Assert.Equal(activar, p.isEmitting));
            Host.RunFrames(1);
        }
        // A birth threshold of 0 always makes a cloud, 100 never.
        nuvol.GenerateNuvolActivity(100);
        Assert.False(nuvol.IsNuvolActiu() || ps[0].isEmitting);
        Host.RunFrames(1);
        nuvol.GenerateNuvolActivity(0);
        Assert.True(nuvol.IsNuvolActiu() && ps[0].isEmitting);

        // The dummy is pushed up each physics step.
        GameObject ninot = Objecte("Ninot", Vector3.zero);
        ninot.AddComponent<Rigidbody>().mass = 2;
        ninot.AddComponent<TrainingDummy>().getUpSpeed = 10;
        ninot.SetActive(true);
        Host.RunFrames(5);
        Comu.Igual(new Vector3(0, 0.5f, 0), ninot.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void PintaCadaPartAmbUnToDelSeuColor()
    {
        Escena.Construir();
        var color = new Material(Shader.Find("Universal Render Pipeline/Lit")) { color = new Color(0.8f, 0.6f, 0.4f, 0.5f) };
        GameObject roques = Objecte("Roques", Vector3.zero);
        Renderer[] parts = { Objecte("Roca", Vector3.zero, roques.transform).AddComponent<MeshRenderer>(),
            Objecte("Molsa", Vector3.zero, roques.transform).AddComponent<SkinnedMeshRenderer>() };
        roques.AddComponent<PintarElements>().colorElement = color;
        foreach (Renderer r in parts)
        {
            r.sharedMaterial = new Material(color.shader);
            r.gameObject.SetActive(true);
        }
        roques.SetActive(true);
        // Meshes keep 0.01 to 0.5 of the colour, skinned meshes 0.5 to 1, on their own copies of it; alpha stays.
        (float min, float max)[] franges = { (0.01f, 0.5f), (0.5f, 1) };
        for (int i = 0; i < parts.Length; i++)
        {
            Assert.Equal(color.color, parts[i].material.color);
            Color tint = parts[i].material.GetColor("NewMatColor");
            float factor = tint.r / 0.8f;
            Assert.InRange(factor, franges[i].min, franges[i].max);
            Comu.Igual(new Vector3(0.6f, 0.4f, 0.5f / factor) * factor, new Vector3(tint.g, tint.b, tint.a));
        }
        Assert.Equal(default, color.GetColor("NewMatColor"));
    }
}
