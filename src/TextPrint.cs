/*
 * Types out a TextMesh's text one character per step, with a flickering tail, using two
 * overlapping meshes. Awake takes the mesh's current text as the target and builds a second
 * TextMesh child that copies the first one's font, color, size, material, anchor and alignment.
 * Each step appends the next target character. The main mesh also shows two filler characters
 * cycling through randomCharSet, while the second mesh shows only the real text. When previous is
 * set, typing waits until it finishes, so instances can run in sequence; showing the screen
 * restarts the text.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using System.Collections.Generic;


    public class TextPrint : MenuObjectListener
    {


        public string StartText;
        
        string text;
        public float speed = 4;
        
        TextMesh TextObject;
        TextMesh SecondTextObject;
        public TextPrint previous;
        

        public int progress = 0;
        public int progressSmall;
        public int textLength;
        /// <summary>
        /// Frame time accumulated in Update and spent in steps by UpdateIter.
        /// </summary>
        public float time;
        public bool finished;
        /// <summary>
        /// While above 1, this counts down and the mesh shows a single underscore; the default of 1
        /// means no delay.
        /// </summary>
        public float timeDelay = 1;
        const string randomCharSet = "DRIFT";
        protected bool waitForReset = false;

      


        void Awake()
        {
            GetIdFromCamera();
            EventDispatcherMainMenu.Show += Show;
            EventDispatcherMainMenu.Hide += Hide;

            TextObject = GetComponent<TextMesh>();
            StartText = TextObject.text;
            textLength = StartText.Length;


            GameObject g = new GameObject();
            g.AddComponent<TextMesh>();


            SecondTextObject = g.GetComponent<TextMesh>();

            SecondTextObject.transform.parent = transform;
            Stuff.TransformUtilities.SetParentAndResetTransform(SecondTextObject.gameObject, gameObject, true);

            SecondTextObject.gameObject.layer = 18;

            SecondTextObject.font = TextObject.font;
            SecondTextObject.color = TextObject.color;

            SecondTextObject.fontSize = TextObject.fontSize;

            SecondTextObject.renderer.material = TextObject.renderer.material;


            SecondTextObject.anchor = TextObject.anchor;

            SecondTextObject.alignment = TextObject.alignment;
        }

        void Start()
        {

            // Both meshes start empty, so nothing shows until typing begins.
            text = string.Empty;
            progress = 0;
          
                TextObject.text = text;
                SecondTextObject.text = text;

        }

        /// <summary>
        /// The mesh checks let this run before Awake assigns them; finished keeps its previous
        /// value.
        /// </summary>
        public void SetText(string s)
        {
            StartText = s;
            textLength = s.Length;
            text = string.Empty;
            
            progress = 0;

            if (TextObject) TextObject.text = text; 
            if (SecondTextObject) SecondTextObject.text = text; 
        }
        public virtual void Reset()
        {

            text = string.Empty;
            
            progress = 0;
            finished = false;

            TextObject.text = text;
            SecondTextObject.text = text;

            
        }

        public override void OnShow()
        {
            Reset();
        }

        void Iter()
        {
            
            fillerIndex = (fillerIndex + 1) % randomCharSet.Length;
            // The last character is appended without fillers. For "GO" starting at fillerIndex 0,
            // step one shows "GRI" in the main mesh and "G" in the second; step two shows "GO" in
            // both.
            if (progress < textLength - 1)
            {
                text = text.Insert(text.Length, string.Empty + StartText[progress]);

                text = text.Insert(text.Length, string.Empty + randomCharSet[fillerIndex]);

                fillerIndex = (fillerIndex + 1) % randomCharSet.Length;

                text = text.Insert(text.Length, string.Empty + randomCharSet[fillerIndex]);
                TextObject.text = text;


                text = text.Remove(text.Length - 1);
                text = text.Remove(text.Length - 1);

                SecondTextObject.text = text;

                progress++;
            }
            else
            {
                text = text.Insert(text.Length, string.Empty + StartText[progress]);
                TextObject.text = text;

                SecondTextObject.text = text;

                progress ++;
            }
        }
        void UpdateIter()
        {

            // Each step costs 0.04 × 4 / speed: at speed 4 a step costs 0.04, at speed 8 it costs
            // 0.02, so higher speeds type more characters per call.
            while (time > 0)
            {

                // Returns with the time unspent, and Update then zeroes it, so waiting does not
                // bank steps.
                if (previous != null)
                    if (previous.finished == false) return;

                if (progress < textLength)
                {
                    Iter();
                  
                }
                else
                    if (progress == textLength)
                    {
                        TextObject.text = text;
                        progress++;

                        finished = true;

                    }
                time -= 0.04f / (speed/ 4f);
            }

        }

        /// <summary>
        /// Position in randomCharSet for the filler characters; Reset does not clear it.
        /// </summary>
        int fillerIndex;
        void Update()
        {

            if (timeDelay > 1)
            {
                timeDelay -= Time.deltaTime;
                TextObject.text = "_";
                return;
            }

            // Time builds up until it reaches 0.02; one UpdateIter call then spends it, and any
            // leftover is dropped. At 60 fps time reaches 0.033 on the second frame and a step
            // runs on the third.
            if (time < 0.02f)
            {
                 time += Time.deltaTime ;
            }
            else
            {
                UpdateIter();
                time =0;
            }
            
        }
    }
