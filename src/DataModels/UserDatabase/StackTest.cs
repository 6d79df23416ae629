/*
 * Checks Stack, which holds a stack number per question id: MoveHigher raises it, MoveLower lowers
 * it, SetForQuestionId and Populate set it, and an unknown id reports DefaultStackNumber.
 * PopulateDefaults runs once per fixture and nothing resets between tests, so changes persist.
 */
using GroundSchool.Core.DataModels.UserDatabase;
using NUnit.Framework;

namespace GroundSchool.Test.DataModels.UserDatabase
{
    [TestFixture]
    public class StackTest
    {
        [OneTimeSetUp]
        public void OneTimeSetUp()
        {
            Stack.PopulateDefaults();
        }

        [Test]
        public void Stack_MoveHigher_ChangesStackNumberToHigher()
        {
            // The number is read before and after the move, so the test depends on no fixed
            // starting value.
            var stack = Stack.ForQuestionId(570).StackNumber;
            Stack.MoveHigher(570);
            var newStack = Stack.ForQuestionId(570).StackNumber;
            Assert.That(stack, Is.LessThan(newStack));
        }

        [Test]
        public void Stack_MoveLower_ChangesStackNumberToHigher()
        {
            var stack = Stack.ForQuestionId(153).StackNumber;
            Stack.MoveLower(153);
            var newStack = Stack.ForQuestionId(153).StackNumber;
            Assert.That(stack, Is.GreaterThan(newStack));
        }

        [Test]
        public void Stack_SetForQuestionId_ShoudSetStackNumber()
        {
            Stack.SetForQuestionId(5, 505);
            Assert.That(Stack.ForQuestionId(505).StackNumber, Is.EqualTo(5));
        }

        [Test]
        public void Stack_GetQuestionCountForStack_IsNotEmpty()
        {
            Assert.That(Stack.GetQuestionCountForStacks(), Is.Not.Empty);
        }

        [Test]
        public void Stack_Populate_UpdatesStackNumbers()
        {
            // Both ids get stack 5; only the first is checked.
            Stack.Populate(new[] { 8150, 8151 }, 5);
            Assert.That(Stack.ForQuestionId(8150).StackNumber, Is.EqualTo(5));
        }

        [Test]
        public void Stack_ForQuestionId_ReturnsDefaultStackIfNotExists()
        {
            // A random id from 100000 upward is taken as one with no stored stack.
            Assert.That(Stack.ForQuestionId(new System.Random().Next(100000, int.MaxValue)).StackNumber, Is.EqualTo(Stack.DefaultStackNumber));
        }
    }
}
