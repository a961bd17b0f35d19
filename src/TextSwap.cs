/*
 * Replaces a TextMesh's text with a new target, one character per frame, left to right. Swap
 * stores the target and restarts progress. On the first frame, the shorter of the current text and
 * the target is padded with spaces to the other's length. Each Update then copies one target
 * character into the buffer and displays it. The object hides itself in Awake and follows menu
 * Show and Hide.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;


    public class TextSwap : MenuObjectListener
    {
      
          public  bool finished = true;
          public TextMesh textMesh;

        public string target;
        public int progress;
        void Awake()
        {
            GetIdFromCamera();
            EventDispatcherMainMenu.Show += Show;
            EventDispatcherMainMenu.Hide += Hide;
            // id always matches itself, so the object is deactivated at once and reappears when
            // its screen is shown.
            Hide(id);

          textMesh  = GetComponent<TextMesh>();
        }

        public void Swap(string _target)
        {
           
            target = _target;
            finished = false;
            progress = 0;
            
        }

        void Start()
        {
            
           
        }

        public override void OnShow()
        {

           
        }
        char[] current;
        int hole;
        void Iter()
        {
            
            
            current[progress] = target[progress];

            textMesh.text = new string(current);

            progress ++;

            if (progress==target.Length)
            {
                finished = true;

            }
        }

      
        void Update()
        {

            if (!finished)
            {
                
                if (progress == 0)
                {
                    // Swapping "CASH" for "NEW" gives a hole of -1, so the target becomes "NEW "
                    // and the trailing H is overwritten by a space.
                    hole = target.Length - textMesh.text.Length;
                    while (hole < 0)
                    {
                        target = target.Insert(target.Length, " ");

                        hole++;
                    }
                    while (hole > 0)
                    {
                        textMesh.text = textMesh.text.Insert(textMesh.text.Length, " ");
                        hole--;
                    }
                    current = textMesh.text.ToCharArray();
                
                }
                Iter();
            }
        }
    }
