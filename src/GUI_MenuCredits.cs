/*
 * Credits screen that auto-scrolls a fixed text block and returns to the main menu when any key is
 * released or the scroll reaches the end. Update advances scrollViewVector.y and compares it with
 * creditsHeight. OnGUI lays out the text between blank spaces and measures its height on repaint.
 * The screen has no buttons, so the base class only handles back, which reaches the main menu
 * through backAction.
 */
using UnityEngine;
using System.Collections;

public class GUI_MenuCredits : GUI_MenuBase
{ 
    /// <summary>
    /// With no buttons, the base arrays are created empty, and back relies on backAction instead of
    /// a last button.
    /// </summary>
    private const int BTN_NUM = 0;
    private const string creditsText = @"A GAME BY NORTHWIND FORGE

TOMMASO VERDELLI 
ENRICO SALVANTI

-ADDITIONAL PROGRAMMING-
STEFANO MORELLO
LO STRATEGA
OWEN BRACKLEY

-FOTONICA MOBILE SHADER-
CARL DENTWORTH
dentworthstudio.example

-SOUNDTRACK-

VICTOR HALLORAN
Aurelia - ""Fotonica Theme""
Emilia - ""Endless ""
Salaria - ""Distort""

KAIRO / HIDEKI SAWAMURA
Missori - ""Tangible""
Bande Nere - ""Intangible""

GIORGIO FONTANI
Brenta - ""Cosenz""
Samples from Thicket:Classic
apps.loopworks.example/thicketclassic
Affori - ""Cavour""
Inganni - ""Cairoli""
Cadorna - ""Cadorna""
Palestro - ""Isola""
Romolo - ""Memorie""

-ADDITIONAL ART-
DARIO FELTRINO
MAURO CASTELLI

-PORTS TO DEVICES-
STEFANO MORELLO

-JAPANESE LOCALIZATION-
RUTH ODELL & SIMON ODELL

-SPANISH LOCALIZATION-
LUPE ARRIETA

-FRENCH LOCALIZATION-
REMI FOURNAND

-GERMAN LOCALIZATION-
HEIKE BRANDTNER

-CHINESE LOCALIZATION-
BAMBOO HARBOR GAMES
www.bambooharbor.example

-RUSSIAN LOCALIZATION-
VERA SOKOLOVA

-KOREAN LOCALIZATION-
JIHOON PARK

-PORTUGUESE LOCALIZATION-
RUI AFONSO MENDES

-SPECIAL THANKS-
OSCAR BRENTLEY
FELIX MARROW
PIETER VAN DALEN
DARNELL HOOKS
FILIPPO RANZATO
RICCARDO PELLEGATTI
NATE COLBY
SEAN MOLLOY
BRANDT
CHIARA ZANETTI
VERA SOKOLOVA
SALVATORE IOVINO
MIRELLE CASTON
KURT PEMBERTON
MAGNUS LINDQVIST
GENNARO SPADAFORA
WERNER ALDRIDGE
TESSERA GAMES
EZRA HOLTZMAN
CORBIN
RICK MANZELLA
LOGAN FARNSBY
SERGIO ALBANESI
PLAYFORM LAB
GIULIA NERVETTI
ORESTE BALDINI
UMBERTO CALLEGARI
VALERIO PINO GASPARINI 
LORENZO DIGILIO
EMANUELE ROSSETTO
BRUNO VESCOVI
TODD MERRIN
COURTNEY WALSHE
DESMOND FARRELL
COLTON BRISBY
MILES GANTRY
FLORIAN WEIDACHER
NILS BJÖRKMAN
CALEB HUNSINGER
MARISOL ORTEGA
FABRIZIO TOSELLI
ORNELLA
KINSEY VORACEK
DAVIDE MARCHETTO
IVAN OTTAVIO FERRUCCI
CARMINE ESPOSTI
GERHARD TAUBNER
ALBERTO SCALVINI
SIMONE BERTAGNA
THIBAULT VERHAEGE
PIXELARTE STAFF
VINCENT DELMONICO
PIERO LANDOLFI
ELI TRAVERSO
ANDREA GUALTIERI
HENRI LACOMBE
GRANT HOLLISTER
ERIK SANDVOLD
PLAYISM
WADE MCGUIRE
GARETH ELLERY
TRAVIS GLENN HOLLOWAY
RAFFAELE
CANZONETTA
KENTA OGAWARA
IMOGEN CRASKE
PRISMWAVE
ROSS DUNLEAVY
ARMANDO CIOFFI
BLAKE HARMON
RORY KENDRICK
INDIEVAULT COMMUNITY
TIGSOURCE COMMUNITY
OUYA Inc.

PLAY ICON BY DEREK MALLORY

TITILLIUM FONT
By Accademia di Belle Arti di Urbino

SUPERPOINT BY JONAS KELLERMANN

FOR MORE INFO VISIT WWW.NORTHWINDFORGE.EXAMPLE

THANK YOU FOR PLAYING!

©2010-2014 NORTHWIND FORGE S.R.L. 
ALL RIGHTS RESERVED";

    //text style variables  
    public GUISkin guiSkin;
    public Texture mouseOverTexture;
    /// <summary>
    /// Auto-scroll speed, in pixels per second.
    /// </summary>
    public float scrollSpeed = 20f;

    /// <summary>
    /// Starting scroll offset; twice this value of blank space comes before the text.
    /// </summary>
    protected float SCROLL_RANGE = 200f;

    //text size variables
    float creditsHeight;

    void Start()
    {
        backAction = () => { MenuManager.SetMenu(MenuManager.Menu.MAIN); };
        selectTextureWidht = new float[BTN_NUM];
        buttonRect = new Rect[BTN_NUM];
        menuButtonWidth = GUI_Service.getMenuButtonWidth();
        for (int i = 0; i < BTN_NUM; i++)
        {
            selectTextureWidht[i] = 0;
        }
    }

    void OnEnable()
    {
        // Each time the screen opens it restarts at SCROLL_RANGE, and creditsHeight holds 1000
        // until the first repaint measures the real height.
        this.scrollViewVector = new Vector2(0f, SCROLL_RANGE);
        this.creditsHeight = 1000f;
    }

    void Update()
    {
        this.scrollViewVector.y += this.scrollSpeed * Time.deltaTime;

        base.Update();

        // The screen ends on any released key or at the measured end. For example, a 3000 px text
        // box gives creditsHeight 3400, reached from 200 at 20 px/s after 160 s.
        if (InputManager.anyKeyUp(0) || this.scrollViewVector.y >= this.creditsHeight)
        {
            StartCoroutine("ReturnToMenu");
        }
    }

    IEnumerator ReturnToMenu()
    {
        // The switch back is deferred to the next frame instead of happening inside Update.
        yield return null;

        backAction();
        // Restarts music through this object's audio component after the menu change.
        Music_Script.Play(this.audio);
    }

    void OnGUI()
    {
        int margin = GUI_Service.getMargin();

        GUI.skin = guiSkin;

        menuRect = GUI_Service.getMenuRect(LINES_STANDALONE);
        GUILayout.BeginArea(menuRect);

        GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.CREDITS), "newscore");
        GUILayout.Space(margin);

        // text scroller
        this.scrollViewVector = GUILayout.BeginScrollView(this.scrollViewVector);

        GUILayout.BeginVertical();

        float lineLength = SCROLL_RANGE * 2;
        GUILayout.Space(lineLength);

        GUILayout.Box(creditsText, "credits");

        // Layout rects are valid only during repaint, so the height is captured there, with the
        // leading space added.
        if (Event.current.type == EventType.repaint)
        {
            Rect r = GUILayoutUtility.GetLastRect();
            this.creditsHeight = r.height + lineLength;
        }
        // This trailing space lets the scroll view actually reach creditsHeight, since scrolling
        // stops at content height minus view height.
        GUILayout.Space(menuRect.height);
        GUILayout.EndVertical();
        
        GUILayout.EndScrollView();

        //space buttons
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.EndArea();
    }
}
