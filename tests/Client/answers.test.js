/* What the handler answers, put in the form and shown: a reaction's answers
   in the order the form asked, values that are no field, and the message of a success. */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

async function until(ok) {
    for (let i = 0; i < 150 && !ok(); i++) await new Promise(r => setTimeout(r, 20));
}

/* A view V with one state S drawn by layout L, its actions and other states as given. */
function open(layout, answer, views) {
    const view = Object.assign({ DataFields: {}, States: { S: { Command: 'S', LayoutCommand: 'L' } }, Layouts: { L: Object.assign({ LayoutCommand: 'L' }, layout) } }, views);
    const c = load(f => f.view ? view : answer(f));
    const el = c.$('<div></div>').appendTo(c.window.document.body);
    c.$tw.launch(el, 'V', 'S', {});
    return Object.assign(c, { el });
}

test("an older reaction's answer does not set back a choice made since, and the answer's choice does not run the reaction again", async () => {
    const held = [];
    const c = open({ Items: [{ Type: 'field', FieldType: 'textbox', PropertyName: 'OneTimeAmount' },
        { Type: 'field', FieldType: 'radiogroup', PropertyName: 'Choice', Items: [{ Text: 'Log a past gift', Value: 'LogPastDonation' }, { Text: 'Pay now', Value: 'PayNow' }] }],
        Reactions: [{ Trigger: { PropertyNames: ['OneTimeAmount', 'Choice'] }, ReactionMethod: { Name: 'Pledge Recur Calcs' } }] }, () => ({ List: [{ Choice: 'PayNow' }] }));
    await until(() => c.el.find('input[data-prop="Choice"]').length);
    const post = c.$tw.post;
    c.$tw.post = f => { if (!f.reaction) return post(f); const d = c.$.Deferred(); held.push(() => d.resolve({ List: [{ Choice: JSON.parse(f.parameters).Choice, OneTimeAmount: '250.00' }] })); return d.promise(); };
    c.el.find('input[data-prop="OneTimeAmount"]').val('250').trigger('change');
    c.el.find('input[value="LogPastDonation"]').prop('checked', true).trigger('change');
    held[1](); held[0]();
    await until(() => held.length > 2);
    assert.strictEqual(held.length, 2);
    assert.deepStrictEqual([c.el.find('input[data-prop="Choice"]:checked').val(), c.el.find('input[data-prop="OneTimeAmount"]').val()], ['LogPastDonation', '250.00']);
});

test("a reaction's values that are no field are shown in the labels drawn from them", async () => {
    const c = open({ Items: [{ Type: 'field', FieldType: 'numberfield', PropertyName: 'LineItemRate' },
        { Type: 'field', FieldType: 'auto', PropertyName: 'Amount', Template: 'Total: {{money Amount}}' }],
        Reactions: [{ Trigger: { PropertyNames: ['LineItemRate'] }, ReactionMethod: { Name: 'Calc' } }] }, f => f.reaction ? { List: [{ Amount: 580 }] } : { List: [{}] });
    await until(() => c.el.find('input[data-prop="LineItemRate"]').length);
    c.el.find('input[data-prop="LineItemRate"]').val('580').trigger('change');
    await until(() => /580/.test(c.el.find('.tw-label-value').text()));
    assert.strictEqual(c.el.find('.tw-label-value').text(), 'Total: $580.00');
});

test("a window that closes on success shows its answer's message in the view that opened it", async () => {
    const c = open({ Items: [{ Type: 'field', FieldType: 'button', PropertyName: 'Sync' }] }, f => !f.action ? {} : JSON.parse(f.action).Command === 'PERFORMSYNC'
        ? { Validations: { WasSuccessful: true, ExceptionsWarningsAndFatals: [], Message: '<b>1</b> Email Addresses were added to the List Parents' } } : { List: [{}] },
        { ViewLinks: [{ PropertyName: 'Sync', ActionType: 'viewlink', ViewName: 'V', Command: 'CONFIRM' }], States: { S: { Command: 'S', LayoutCommand: 'L' }, CONFIRM: { Command: 'CONFIRM', LayoutCommand: 'C' } },
            Layouts: { L: { LayoutCommand: 'L', Items: [{ Type: 'field', FieldType: 'button', PropertyName: 'Sync' }] }, C: { LayoutCommand: 'C', TopToolbar: [{ Type: 'button', PropertyName: 'PerformSync' }] } },
            Actions: { PerformSync: { ActionType: 'action', Command: 'PERFORMSYNC', HasMethod: true, Close: true } } });
    await until(() => c.el.find('[data-action=Sync]').length);
    c.el.find('[data-action=Sync]').click();
    await until(() => c.$('.tw-modal [data-action=PerformSync]').length);
    c.$('.tw-modal [data-action=PerformSync]').click();
    await until(() => c.el.find('.tw-message').length);
    assert.strictEqual(c.$('.tw-modal').length, 0);
    assert.strictEqual(c.el.find('.tw-message.tw-info').text(), '1 Email Addresses were added to the List Parents');
});

test("a state that answers only a message shows it", async () => {
    const c = open({ Items: [] }, () => ({ Validations: { WasSuccessful: true, ExceptionsWarningsAndFatals: [], Message: 'A School Day for this date does not exist.' } }));
    await until(() => c.el.find('.tw-message').length);
    assert.strictEqual(c.el.find('.tw-message').text(), 'A School Day for this date does not exist.');
});
